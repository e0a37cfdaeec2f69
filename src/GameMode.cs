/*
 * Selectable game modes: FreeMode has value 0, CareerMode value 1.
 */
using UnityEngine;

public enum GameMode
{
	FreeMode,
	CareerMode
}
