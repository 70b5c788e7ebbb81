using System;
using UnityEngine;

/// <summary>
/// Values are pinned explicitly so stored numbers still match the same fail type.
/// </summary>
[System.Serializable]
public enum TypesOfFail : int
{
	normal = 0,
	timeOut = 1,
	SpyFailed = 2,
	ChaseFailed = 3,
	eroded = 4,
	pit = 5,
	lotchWon = 6
}
