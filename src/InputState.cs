/*
 * Four input states with explicit values zero through three.
 */
using UnityEngine;
public enum InputState {
	Playing = 0,
	Paused = 1,
	Win = 2,
	Lose = 3
}
