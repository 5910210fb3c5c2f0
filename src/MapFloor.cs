/*
 * Tracks which grid cells have floor. Each floor object snaps itself to integer x and z with y 0
 * in Start, registers its component in MapData.floorMonoBeh and marks the cell in MapData.floor.
 * FloorIs reads that set, and FloorTurn uses it to turn a Moving object toward a neighbouring cell
 * that has floor.
 */
using UnityEngine;

public class MapFloor : MonoBehaviour, IUnit {

	// Цетр
	Vector3 vector3;
	private Transform _transform;

	void Start () {
		_transform = transform;
		
		int x, z;
		x = Mathf.RoundToInt( _transform.position.x );
		z = Mathf.RoundToInt( _transform.position.z );
		
		vector3 = new Vector3( x, 0, z );
		_transform.position = vector3;

		// If two floor objects land on the same cell, only the first is kept here, so
		// RemoveFloorObject destroys only that one.
		if ( !MapData.instance.floorMonoBeh.ContainsKey ( vector3 ) ) {
			MapData.instance.floorMonoBeh.Add( vector3, this );
		}

		DataMapActive = true;
		useGUILayout = false;
	}

	// Удаляет обьект пола из карты данных floorMonoBeh
	public static void RemoveFloorObject ( int x, int z ) {
		// Destroys the object and drops it from floorMonoBeh but leaves MapData.floor alone, so
		// FloorIs keeps reporting the cell until Set is called with false.
		if ( MapData.instance.floorMonoBeh.ContainsKey ( new Vector3 ( x, 0f, z ) ) ) {
			Destroy ( MapData.instance.floorMonoBeh[new Vector3 ( x, 0f, z )].gameObject );
			MapData.instance.floorMonoBeh.Remove ( new Vector3 ( x, 0f, z ) );
		}
	}
	
	// True - активный, false - не активный
	private bool DataMapActive {
		set {
			Set ( vector3, value );
		}
	}
	
	// Проверяет есть ли пол на локации
	public static bool FloorIs ( int x ,int z ) {
		return MapData .instance.floor.ContainsKey ( new Vector3( x, 0f, z ) );
	}
	
	//Уставновка пола на карте
	public static void Set ( Vector3 v, bool flag ) {
		// Adding a cell that is already present, or removing one that is missing, does nothing.
		if ( flag ) {
			if ( !MapData.instance.floor.ContainsKey ( v ) ) {
				MapData.instance.floor.Add ( v, flag );
			}
		}
		else {
			if ( MapData.instance.floor.ContainsKey ( v ) ) {
				MapData.instance.floor.Remove ( v );
			}
		}
	}

	// Поворот движения по карте floor
	public static bool FloorTurn ( Moving move ) {
		int x = move.RetX;
		int z = move.RetZ;
		MoveTo to = MoveTo.zero;
		
		// Uses the same order as the fence turn (straight, clockwise, counter-clockwise, back),
		// but tests whether the neighbour has floor and ignores fences. Example: heading up from
		// (3,5) with no floor at (3,4) but floor at (2,5) turns right.
		if ( move.Direction == MoveTo.up ) {
			if ( FloorIs ( x, z - 1 ) ) {
				to = MoveTo.up;
			}
			else if ( FloorIs ( x - 1, z ) ) {
				to = MoveTo.right;
			}
			else if ( FloorIs ( x + 1, z ) ) {
				to = MoveTo.left;
			}
			else if ( FloorIs ( x, z + 1 ) ) {
				to = MoveTo.down;
			}
		}
		
		if ( move.Direction == MoveTo.right ) {
			if ( FloorIs ( x - 1, z ) ) {
				to = MoveTo.right;
			}
			else if ( FloorIs ( x, z + 1 ) ) {
				to = MoveTo.down;
			}
			else if ( FloorIs ( x, z - 1 ) ) {
				to = MoveTo.up;
			}
			else if ( FloorIs ( x + 1, z ) ) {
				to = MoveTo.left;
			}
		}
		
		if ( move.Direction == MoveTo.down ) {
			if ( FloorIs ( x, z + 1 ) ) {
				to = MoveTo.down;
			}
			else if ( FloorIs ( x + 1, z ) ) {
				to = MoveTo.left;
			}
			else if ( FloorIs ( x - 1, z ) ) {
				to = MoveTo.right;
			}
			else if ( FloorIs ( x, z - 1 ) ) {
				to = MoveTo.up;
			}
		}
		
		if ( move.Direction == MoveTo.left ) {
			if ( FloorIs ( x + 1, z ) ) {
				to = MoveTo.left;
			}
			else if ( FloorIs ( x, z - 1 ) ) {
				to = MoveTo.up;
			}
			else if ( FloorIs ( x, z + 1 ) ) {
				to = MoveTo.down;
			}
			else if ( FloorIs ( x - 1, z ) ) {
				to = MoveTo.right;
			}
		}
		
		// Returns false and leaves the move untouched when no neighbour has floor.
		if ( to != MoveTo.zero ) {
			move.Direction = to;
			
			if ( to == MoveTo.up ) {
				move.SetPositionGoTo ( x, z - 1 );
			}
			if ( to == MoveTo.down ) {
				move.SetPositionGoTo ( x, z + 1 );
			}
			if ( to == MoveTo.right ) {
				move.SetPositionGoTo ( x - 1, z );
			}
			if ( to == MoveTo.left ) {
				move.SetPositionGoTo ( x + 1, z );
			}
			return true;
		}
		return false;
	}
	
	// Uguals the unit system
	public UnitTag TagUnit {
		get {
			return UnitTag.Floor;
		}
	}
}
