/*
 * Every unit reports a UnitTag; IUnitAction units also react when handed another MonoBehaviour.
 */
using UnityEngine;

public interface IUnit {

	UnitTag TagUnit { get; }

}

interface IUnitAction : IUnit {
	
	// Передает обьект IUnitAction
	void UnitAction ( MonoBehaviour _mb );
}
