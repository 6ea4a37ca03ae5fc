/*
 * Static boy and girl X/Y floats, shared globally, default zero.
 */
using UnityEngine;

public static class CheckpointState {
	public static float boyX;
	public static float boyY;

	public static float girlX;
	public static float girlY;
}
