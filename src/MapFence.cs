/*
 * Records fence edges on a grid in MapData's per-direction fence tables and answers movement
 * questions against them. A placed fence snaps its position and yaw to whole numbers in Start and
 * registers itself through Set, which writes the blocked edge from both sides. Hidden fences live
 * in a separate table and block every way into one cell, and FenceIs consults both tables.
 * FenceIsTurn builds on FenceIs to pick an open direction for a Moving object and point it at the
 * next cell.
 */
using UnityEngine;

public class MapFence : MonoBehaviour, IUnit {

	/// <summary>
	/// Yaw in whole degrees; only 0 and 90 have any effect in Set.
	/// </summary>
	private int angle;
	private int x;
	private int z;
	private Transform _transform;

	void Start () {
		_transform = transform;
		
		x = Mathf.RoundToInt( _transform.position.x );
		z = Mathf.RoundToInt( _transform.position.z );
		angle = Mathf.RoundToInt( _transform.eulerAngles.y );

		useGUILayout = false;
		DataMapActive = true;
	}

	/// <summary>
	/// Write-only switch that adds (true) or removes (false) this fence's edges using the values
	/// captured in Start, so Start must have run first.
	/// </summary>
	private bool DataMapActive {
		set {
			Set ( angle, x, z, value );
		}
	}

	//Уставновка изгороди на карте
	public static void Set ( int angle, float x, float z, bool flag ) {
		// Keys use y 0 so they match keys built from integer grid coordinates in FenceIs and
		// FenceIsTurn.
		var h = new Vector3(x, 0f, z);

		// Adds are guarded by ContainsKey, so a second fence on the same edge is ignored, but
		// removing either one then clears the edge for both.
		if ( flag ) {
			// Angle 0 is the edge between cells (x,z) and (x,z-1): it blocks moving up from (x,z)
			// and down from (x,z-1), matching the z-1 step used for up. Example: a fence at (2,5)
			// adds (2,0,5) to table 0 and (2,0,4) to table 2.
			if ( angle == 0 ) {
				if ( !MapData.instance.fence [0].ContainsKey ( h ) ) {
					MapData.instance.fence[0].Add ( h, flag );
				}
				if ( !MapData.instance.fence[2].ContainsKey ( new Vector3 ( h.x, 0f, h.z - 1 ) ) ) {
					MapData.instance.fence[2].Add ( new Vector3 ( h.x, 0f, h.z - 1 ), flag );
				}
			}
			
			// Angle 90 is the edge between (x,z) and (x-1,z), since moving right lowers x by one;
			// any other angle registers nothing.
			if ( angle == 90 ) {
				if ( !MapData.instance.fence[1].ContainsKey ( h ) ) {
					MapData.instance.fence[1].Add ( h, flag );
				}
				if ( !MapData.instance.fence[3].ContainsKey ( new Vector3 ( h.x - 1, 0f, h.z )) ) {
					MapData.instance.fence[3].Add ( new Vector3 ( h.x - 1, 0f, h.z ), flag );
				}
			}
		}
		else {
			if ( angle == 0 ) {
				if ( MapData.instance.fence[0].ContainsKey ( h ) ) {
					MapData.instance.fence[0].Remove ( h );
				}
				if ( MapData.instance.fence[2].ContainsKey ( new Vector3 ( h.x, 0f, h.z - 1 ) ) ) {
					MapData.instance.fence[2].Remove ( new Vector3 ( h.x, 0f, h.z - 1 ) );
				}
			}
			
			if ( angle == 90 ) {
				if ( MapData.instance.fence[1].ContainsKey ( h ) ) {
					MapData.instance.fence[1].Remove ( h );
				}
				if ( MapData.instance.fence[3].ContainsKey ( new Vector3 ( h.x - 1, 0f, h.z ) ) ) {
					MapData.instance.fence[3].Remove ( new Vector3 ( h.x - 1, 0f, h.z ) );
				}
			}
		}
	}

	// Проверяет есть ли забор при движении в определенном направлении
	public static bool FenceIs ( int x, int z, MoveTo to ) {
		// The direction's enum value is the table index (up 0, right 1, down 2, left 3); the
		// hidden table is checked only when no ordinary fence blocks.
		bool flag = MapData.instance.fence[(int)to].ContainsKey ( new Vector3 ( x, 0f, z ) );
		
		if ( !flag ) {
			flag = MapData.instance.hideFence[(int)to].ContainsKey ( new Vector3 ( x, 0f, z ) );
		}
		
		return flag;
	}
	
	// Есди скрытый забор
	public static void HideFenceSet ( int x, int z ) {
		// Blocks entry into cell (x,z) from each neighbour: up from (x,z+1), down from (x,z-1),
		// right from (x+1,z) and left from (x-1,z), since each of those moves steps into (x,z).
		// Leaving the cell stays open.
		if ( !MapData.instance.hideFence[0].ContainsKey ( new Vector3 ( x, 0f, z + 1 ) ) ) {
			MapData.instance.hideFence[0].Add ( new Vector3 ( x, 0f, z + 1 ), true );
		}
		
		if ( !MapData.instance.hideFence[2].ContainsKey ( new Vector3 ( x, 0f, z - 1 ) ) ) {
			MapData.instance.hideFence[2].Add ( new Vector3 ( x, 0f, z - 1 ), true );
		}

		if ( !MapData.instance.hideFence[1].ContainsKey ( new Vector3 ( x + 1, 0f, z ) ) ) {
			MapData.instance.hideFence[1].Add ( new Vector3 ( x + 1, 0f, z ), true );
		}
		
		if ( !MapData.instance.hideFence[3].ContainsKey ( new Vector3 ( x - 1, 0f, z ) ) ) {
			MapData.instance.hideFence[3].Add ( new Vector3 ( x - 1, 0f, z ), true );
		}
	}
	
	public static void HideFenceDel ( int x, int z ) {
		// Undoes HideFenceSet for cell (x,z); entries that are already missing are skipped.
		if ( MapData.instance.hideFence[0].ContainsKey ( new Vector3 ( x, 0f, z + 1 ) ) ) {
			MapData.instance.hideFence[0].Remove ( new Vector3 ( x, 0f, z + 1 ) );
		}
		if ( MapData.instance.hideFence[2].ContainsKey ( new Vector3 ( x, 0f, z - 1 ) ) ) {
			MapData.instance.hideFence[2].Remove ( new Vector3 ( x, 0f, z - 1 ) );
		}
		
		if ( MapData.instance.hideFence[1].ContainsKey ( new Vector3 ( x + 1, 0f, z ) ) ) {
			MapData.instance.hideFence[1].Remove ( new Vector3 ( x + 1, 0f, z ) );
		}
		if ( MapData.instance.hideFence[3].ContainsKey ( new Vector3 ( x - 1, 0f, z ) ) ) {
			MapData.instance.hideFence[3].Remove ( new Vector3 ( x - 1, 0f, z ) );
		}
	}

	// Поворот движения по расположению забора
	public static bool FenceIsTurn ( Moving move ) {
		int x = move.RetX;
		int z = move.RetZ;
		MoveTo to = MoveTo.zero;
		
		// Tries the current heading, then the clockwise turn, then the counter-clockwise turn,
		// then reversing. Example: heading up with fences up and right chooses left. If all four
		// are blocked, or Direction is zero, to stays zero.
		if ( move.Direction == MoveTo.up ) {
			if ( !FenceIs ( x, z, MoveTo.up ) ) {
				to = MoveTo.up;
			}
			else if ( !FenceIs ( x, z, MoveTo.right ) ) {
				to = MoveTo.right;
			}
			else if ( !FenceIs ( x, z, MoveTo.left ) ) {
				to = MoveTo.left;
			}
			else if ( !FenceIs ( x, z, MoveTo.down ) ) {
				to = MoveTo.down;
			}
		}

		if ( move.Direction == MoveTo.right ) {
			if ( !FenceIs ( x, z, MoveTo.right ) ) {
				to = MoveTo.right;
			}
			else if ( !FenceIs ( x, z, MoveTo.down ) ) {
				to = MoveTo.down;
			}
			else if ( !FenceIs ( x, z, MoveTo.up ) ) {
				to = MoveTo.up;
			}
			else if ( !FenceIs ( x, z, MoveTo.left ) ) {
				to = MoveTo.left;
			}
		}
		
		if ( move.Direction == MoveTo.down ) {
			if ( !FenceIs ( x, z, MoveTo.down ) ) {
				to = MoveTo.down;
			}
			else if ( !FenceIs ( x, z, MoveTo.left ) ) {
				to = MoveTo.left;
			}
			else if ( !FenceIs ( x, z, MoveTo.right ) ) {
				to = MoveTo.right;
			}
			else if ( !FenceIs ( x, z, MoveTo.up ) ) {
				to = MoveTo.up;
			}
		}
		
		if ( move.Direction == MoveTo.left ) {
			if ( !FenceIs ( x, z, MoveTo.left ) ) {
				to = MoveTo.left;
			}
			else if ( !FenceIs ( x, z, MoveTo.up ) ) {
				to = MoveTo.up;
			}
			else if ( !FenceIs ( x, z, MoveTo.down ) ) {
				to = MoveTo.down;
			}
			else if ( !FenceIs ( x, z, MoveTo.right ) ) {
				to = MoveTo.right;
			}
		}
		
		// When nothing is free the move is left unchanged and false is returned.
		if ( to != MoveTo.zero ) {
			move.Direction = to;
			
			// The target is one cell along the chosen direction by the grid convention up z-1,
			// down z+1, right x-1, left x+1.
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
			return UnitTag.Fence;
		}
	}
}
