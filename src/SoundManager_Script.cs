/*
 * Drives in-game audio each frame from gameplay state. Update first refreshes flags from the pause
 * state and the ball's controller, then starts or stops the looping footstep and boost sounds and
 * a low-energy warning. The Playing fields record what was started, so Play and Stop fire only on
 * changes. Start must run first, since it finds the controller and the obstacle-break source by
 * scene object name.
 */
using System;
using UnityEngine;

[Serializable]
public class SoundManager_Script : MonoBehaviour
{
	private Controller_Script Controller_Script_H;

	public AudioSource[] Sounds_ASs;

	[NonSerialized]
	public static bool StopAllSounds_Flag;

	private bool PlayFootsteps;

	private bool FootstepsPlaying;

	private bool PlayBoost;

	private bool BoostPlaying;

	private Transform OBS_T;

	private AudioSource OBS_AS;

	private bool Playing_Warning;

	private bool play_warning_once;

	public virtual void Start()
	{
		Controller_Script_H = GameObject.Find("Ball").GetComponent(typeof(Controller_Script)) as Controller_Script;
		OBS_T = GameObject.Find("Obstacles_Break_Sound").transform;
		OBS_AS = OBS_T.GetComponent(typeof(AudioSource)) as AudioSource;
	}

	public virtual void Update()
	{
		SetFlags();
		if (StopAllSounds_Flag)
		{
			// While paused, only footsteps are stopped and the rest of Update is skipped.
			StopAllSounds();
			return;
		}
		if (PlayFootsteps)
		{
			// Pitch follows speed: a speed of 6 at time scale 1 gives pitch 1, and a speed of 3
			// gives 0.5.
			Sounds_ASs[0].pitch = Controller_Script.CurrentForwardSpeed / 6f * InGame_Script.InGameTimeScale;
			if (!FootstepsPlaying)
			{
				if (InGame_Script.SoundEnabled)
				{
					Sounds_ASs[0].Play();
				}
				// This is set even when sound is off, so no later Play happens until footsteps
				// stop.
				FootstepsPlaying = true;
			}
		}
		else if (FootstepsPlaying)
		{
			if (InGame_Script.SoundEnabled)
			{
				Sounds_ASs[0].Stop();
			}
			FootstepsPlaying = false;
		}
		if (PlayBoost)
		{
			if (!BoostPlaying && !Controller_Script.start_boost)
			{
				if (InGame_Script.SoundEnabled)
				{
					Sounds_ASs[1].Play();
				}
				BoostPlaying = true;
			}
		}
		else if (BoostPlaying)
		{
			if (InGame_Script.SoundEnabled)
			{
				Sounds_ASs[1].Stop();
			}
			BoostPlaying = false;
		}
		if (!Controller_Script.play_coins)
		{
			if (Playing_Warning)
			{
				// While the warning plays, its pitch eases each frame from 0.5 toward 1.5.
				Sounds_ASs[9].pitch = Mathf.Lerp(Sounds_ASs[9].pitch, 1.5f, Time.deltaTime);
				if (Energy_Main_Script.CurrentEnergy >= 5 && Energy_Main_Script.CurrentEnergy <= 20)
				{
					return;
				}
				Playing_Warning = false;
				if (InGame_Script.SoundEnabled)
				{
					Sounds_ASs[9].Stop();
				}
				play_warning_once = false;
				return;
			}
			// The warning starts only when energy is strictly between 5 and 20 and at most one
			// life remains.
			if (Energy_Main_Script.CurrentEnergy >= 20 || Energy_Main_Script.CurrentEnergy <= 5 || Energy_Main_Script.Lives > 1)
			{
				return;
			}
			play_warning_once = true;
			if (InGame_Script.SoundEnabled)
			{
				Sounds_ASs[9].Play();
				Sounds_ASs[9].pitch = 0.5f;
			}
			Playing_Warning = true;
		}
		else
		{
			Playing_Warning = false;
			if (InGame_Script.SoundEnabled)
			{
				Sounds_ASs[9].Stop();
			}
			play_warning_once = false;
		}
	}

	public virtual void PlaySound(Sounds_List soundType)
	{
		if (InGame_Script.SoundEnabled)
		{
			// The enum value is used as an array index, so the Sounds_List order must match the
			// order of Sounds_ASs.
			Sounds_ASs[(int)soundType].Play();
		}
	}

	public virtual void StopSound(Sounds_List soundType)
	{
		Sounds_ASs[(int)soundType].Stop();
	}

	private void SetFlags()
	{
		if (InGame_Script.GamePaused)
		{
			StopAllSounds_Flag = true;
		}
		else
		{
			StopAllSounds_Flag = false;
		}
		if (!Controller_Script.InAir)
		{
			PlayFootsteps = true;
		}
		else
		{
			PlayFootsteps = false;
		}
		if (Controller_Script_H.DashFlag)
		{
			PlayBoost = true;
		}
		else
		{
			PlayBoost = false;
		}
	}

	private void StopAllSounds()
	{
		if (FootstepsPlaying)
		{
			Sounds_ASs[0].Stop();
			FootstepsPlaying = false;
		}
	}

	public virtual void PlayDestroy()
	{
		if (InGame_Script.SoundEnabled)
		{
			OBS_AS.Play();
		}
	}
}
