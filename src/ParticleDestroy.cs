using UnityEngine;

/// <summary>
/// Взрыв частиц
/// </summary>
public class ParticleDestroy : MonoBehaviour
{
    public float timeDestroy;
	
	void Start ()
	{
        Destroy(gameObject, timeDestroy);
	}
}
