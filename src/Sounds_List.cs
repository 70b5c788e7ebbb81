/*
 * Serializable int-backed enum naming nineteen sounds, numbered 0 to 18; the stats menu passes Tap
 * to the sound manager's PlaySound.
 */
using System;
using UnityEngine;

[System.Serializable]
public enum Sounds_List : int
{
	Footsteps = 0,
	Boost = 1,
	Jump = 2,
	Powerups = 3,
	Coins = 4,
	Checkpoint = 5,
	Mileage = 6,
	Tap = 7,
	Disk_Appearing = 8,
	Warning = 9,
	Land = 10,
	WingsOpen = 11,
	PowerupsWarning = 12,
	PowerupLoop = 13,
	CrystalPickup = 14,
	Blast_Charge = 15,
	Blast_Explosion = 16,
	Obstacle_Drop_Sound = 17,
	MissionComplete = 18
}
