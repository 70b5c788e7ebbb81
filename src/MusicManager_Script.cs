/*
 * Keeps background music alive across scenes and cross-fades between tracks as the game state
 * changes. Update picks a target track each frame and, on a change, hands the old track to
 * ChangeBGMusic to fade out while the new one fades in; the fade runs on the following frames
 * until the flag it sets is cleared.
 */
using UnityEngine;

[System.Serializable]
public class MusicManager_Script : MonoBehaviour
{
	public AudioSource[] BG_Musics;
	private Game_Controller_Script Game_Controller_Script_H;
    private int BG_Current_Music;
	private bool ChangeBGMusic_Flag;
	private bool InsideMenu = true;
	private bool Prev_InsideMenu = true;
	[System.NonSerialized]
	public static int MusicChange_Speed = (int)1.5f;
	private float time = 0.0f;
	private bool start_once = false;
	private int playing;
	private int play;
	private float playing_level = 0.4f;
	private float play_level;
	private int mainmenu = 0;
	private int start = 1;
	private int loop = 2;
	private int death = 3;
	private int level3 = 4;
	private bool MusicEnableOnce = false;

	void Start()
	{
		DontDestroyOnLoad(gameObject);
		for(int i=0;i<BG_Musics.Length;i++)
			BG_Musics[i].volume = 0;
		BG_Musics[0].volume = 0.4f;
			

		if(Game_Controller_Script.MusicEnabled)
			BG_Musics[0].Play();

		Game_Controller_Script_H = GameObject.Find("Controller").GetComponent(typeof(Game_Controller_Script)) as Game_Controller_Script;
	}

	public void MusicEnable(bool IsActive)
	{
		AudioListener Camera_AudioL_H = GameObject.Find("Main Camera").GetComponent(typeof(AudioListener)) as AudioListener;
		if(IsActive)
			AudioListener.volume = 1;
		else
			AudioListener.volume = 0;
	}

	void OnLevelWasLoaded()
	{
		BG_Musics[1].Stop();
	}
	
	void Update ()
	{	
		if(MusicEnableOnce == true)
		{
			MusicEnable(true);
			MusicEnableOnce = false;
		}

		// The menu track is started or stopped every frame to follow the global music setting,
		// whatever the current state.
		if(BG_Musics[0].isPlaying && !Game_Controller_Script.MusicEnabled)
			BG_Musics[0].Stop();
		if(!BG_Musics[0].isPlaying && Game_Controller_Script.MusicEnabled)
			BG_Musics[0].Play();
		
		if(Game_Controller_Script.GamePaused == true || Game_Controller_Script.InsideMenu || Game_Controller_Script.GameOver == true)
		{
			if(play != mainmenu)
			{
				if(Game_Controller_Script.InsideMenu)
				{
					time = Time.time;
					start_once = true;
					print ("set start ");
				}
				
				playing = play;

				play = mainmenu;
				playing_level = 0;
				play_level = 0.9f;
				
if(Game_Controller_Script.MusicEnabled)
				BG_Musics[play].Play();

				ChangeBGMusic_Flag = true;
			}
			
			if(Game_Controller_Script.GameOver == true)
				BG_Musics[loop].Stop();			
		}
		else if(Energy_Main_Script.CurrentEnergy == 0 && Energy_Main_Script.Lives <= 1)
		{
			if(play != death)
			{
				playing = play;
				play = death;
				playing_level = 0;
				play_level = 0.9f;
if(Game_Controller_Script.MusicEnabled)
				BG_Musics[play].Play();
				ChangeBGMusic_Flag = true;
			}	
		}
			else if(play != loop)
			{
				playing = play;
				play = loop;
				playing_level = 0;
				play_level = 0.9f;
				if(Game_Controller_Script.MusicEnabled)
				BG_Musics[play].Play();
				ChangeBGMusic_Flag = true;
			}
		
		if(ChangeBGMusic_Flag == true)
			ChangeBGMusic();
		
		Prev_InsideMenu = Game_Controller_Script.InsideMenu;	
	}
	
	void ChangeBGMusic()
	{
		// Each frame moves both volumes a fraction of the way to their targets; dividing by
		// Time.timeScale keeps the step tied to real time when the game is slowed.
		BG_Musics[playing].volume = Mathf.Lerp(BG_Musics[playing].volume, playing_level, Time.deltaTime * MusicChange_Speed / Time.timeScale);
		BG_Musics[play].volume = Mathf.Lerp(BG_Musics[play].volume, play_level, Time.deltaTime * MusicChange_Speed / Time.timeScale);
		
		// With playing_level 0 the fade ends once the outgoing volume drops below 0.5: from 0.9 at
		// speed 1 and 60 fps that takes about 35 frames, after which both volumes snap to their
		// targets.
		if(BG_Musics[playing].volume < playing_level + 0.5f)
		{
			ChangeBGMusic_Flag = false;
			BG_Musics[playing].volume = playing_level;
			// The menu track is stopped so it restarts from the beginning; other tracks are paused
			// and resume where they left off.
			if(playing == mainmenu) BG_Musics[playing].Stop(); else BG_Musics[playing].Pause(); 
			BG_Musics[play].volume = play_level;
			MusicChange_Speed = (int)1.5f;
		}
	}
}
