/*
 * Serializable int-backed enum of four kinds: Destroyer, Magnetism, God, Currency.
 */
using System;
using UnityEngine;

[System.Serializable]
public enum PU_Type_Enum : int
{
	Destroyer = 0,
	Magnetism = 1,
	God = 2,
	Currency = 3
}
