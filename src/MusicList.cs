/*
 * Named music tracks, with None as the first, default value.
 */
using UnityEngine;

public enum MusicList {
	None,
	MenuMusic,
	Music2,
	Music3
}
