/*
 * Spawns obstacles, orbs, coins and a heart pickup along a track as the player's progress
 * percentage advances. Start builds fixed pools of prefab instances and tunes the spawn rates to
 * the starting difficulty. While progress is past StartParcent and inside the 10%–90% window,
 * Update calls ISO, which draws an element index 0–9 by weighted random choice over Freqs and
 * places one object or a row through InstantiateByNumber. Placement takes pooled instances
 * round-robin, drops them onto the road with a raycast and re-initialises them. Each spawn pushes
 * StartParcent ahead and spends that element's Freqs budget, and IncreaseDifficulty refills the
 * budgets and retunes the rates.
 */
using UnityEngine;

[System.Serializable]

public class Elements_Generator_Script : MonoBehaviour
{
	public GameObject Disc_PF, Gate_PF, Boulder_PF, Boulder_Rolling_PF, H_Wall_PF;
	public GameObject[] Orbs_PFs;
	public GameObject Currency_PF, Heart_Pickup_PF;
	
   	InGame_Script InGame_Script_H;
   	CheckPoints_Main_Script CheckPoints_Main_Script_H;
   	
	/// <summary>
	/// Track percentage the player must pass before the next spawn attempt. Every spawn moves it
	/// forward, so it acts as the gap between spawns.
	/// </summary>
	private float StartParcent=0.1f;
	
	/// <summary>
	/// The per-element arrays are indexed by element number 0–9. UpDistances is the height above
	/// the road hit point, HorDistances is the offset of the outermost lane, and HorNumDistances is
	/// the lane count, with lanes numbered symmetrically around lane 0.
	/// </summary>
	private float[] UpDistances;
	private float[] HorDistances;
	private int[] HorNumDistances;
	
	private int Difficulty;
	
	/// <summary>
	/// Chance per ISO call that a spawn is attempted. SetValuesAccordingToDifficulty overwrites it,
	/// along with Increment, the StartParcent advance after a single spawn.
	/// </summary>
	private float Frequency=0.8f;
	private float Increment=0.15f;
	
	/// <summary>
	/// Serves two purposes: the weights for the random element draw and the remaining spawn budget
	/// per element. Each spawn decrements an entry down to zero, and a zero entry excludes that
	/// element until the next refill.
	/// </summary>
	private int[] Freqs;
	
	/// <summary>
	/// MultipleFreq is the chance of a single spawn instead of a row. MultipleNum is the largest
	/// row length.
	/// </summary>
	private float[] MultipleFreq;
	private int[] MultipleNum;
	
	/// <summary>
	/// Chance that a coin row also gets obstacles, drawn from ObstaclesWithOrbsList (elements 0, 2
	/// and 3), placed beside it.
	/// </summary>
	private float ObstaclesWithOrbsFreq=0.5f;
	private int[] ObstaclesWithOrbsList;
	
	/// <summary>
	/// One pool per element. PF_Handles_Index holds the next slot to use in each pool.
	/// </summary>
	private Transform[] Disc_PF_Handles;
	private Transform[] Gate_PF_Handles;
	private Transform[] Boulder_PF_Handles;
	private Transform[] Boulder_Rolling_PF_Handles;
	private Transform[] H_Wall_PF_Handles;
	private Transform[] Destroyer_PF_Handles;
	private Transform[] Magnetism_PF_Handles;
	private Transform[] God_PF_Handles;
	private Transform[] Currency_PF_Handles;
	private Transform[] Heart_Pickup_PF_Handles;
	private Transform PF_Handles_Group_T;
	private int[] PF_Handles_Index;
	
	private Gate_Script Gate_Script_H;
	
	[System.NonSerialized]
	public static int MaxDifficulty=100;

	[System.NonSerialized]
	public static bool SomeOrbActivated;
	/// <summary>
	/// Mileage at the last orb pick. Orbs 5–7 are blocked within OrbMinDistance of it and forced
	/// once OrbMaxDistance has passed.
	/// </summary>
	private float LastOrbMadeDistance;
	private float OrbMaxDistance=700;
	private float OrbMinDistance=400;
	
	/// <summary>
	/// Difficulty to resume after a bonus patch temporarily drops it to 0.
	/// </summary>
	private int SavedDifficulty;
	
	/// <summary>
	/// Set when a heart is placed. Once set, later refills keep Freqs[9] at zero, so at most one
	/// heart appears while this component exists.
	/// </summary>
	private bool Heart_Pickup_Came_Already;
	
	public virtual void Start ()
	{
		SomeOrbActivated=false;
		
		System.DateTime curr_time = System.DateTime.Now;
		// The seed is the product of the clock fields, e.g. 14:30:20 gives 14*30*20 = 8400.
		Random.seed = curr_time.Hour*curr_time.Minute*curr_time.Second;
	
		
		InGame_Script_H = GameObject.Find("Ball").GetComponent(typeof(InGame_Script)) as InGame_Script;
		CheckPoints_Main_Script_H = GameObject.Find("Ball").GetComponent(typeof(CheckPoints_Main_Script)) as CheckPoints_Main_Script;

   	UpDistances=new float[10];
	HorDistances = new float[10];
    HorNumDistances = new int[10];

   	MultipleFreq=new float[10];
   	MultipleNum=new int[10];
   		
   	Freqs=new int[10];
   	
   	PF_Handles_Index = new int[10];
		
		// Indexed by element number. For example, entry 4 of UpDistances is -1, which puts the
		// wall one unit below the road hit point.
		UpDistances= new float[] {0.3f, 27f, 14f, 26f , -1f, 0.3f, 0.3f, 0.3f, 0.3f	,10};
		HorDistances = new float[] {15, 0f, 13f, 13f , 10, 15f, 15f, 15f, 15f,0};
	    HorNumDistances = new int[] {3, 1, 3, 3 , 3, 3, 3, 3, 3,1};

	    
	    MultipleFreq = new float[] {0.5f,1,0.95f,0.85f,0.75f,1,1,1,0f,1};
   		MultipleNum = new int[] {4,2,4,4,3,2,2,2,10,2};

		ObstaclesWithOrbsList = new int[] {0,2,3};

   		// These values only size the pools in Set_PF_Handles, at twice each entry.
   		// SetValuesAccordingToDifficulty replaces them with the spawning budgets right afterwards,
   		// so Set_PF_Handles must run first.
   		Freqs = new int[] {25,7,7,6,10,4,4,2,25,1};

   		PF_Handles_Index = new int[10];

		Set_PF_Handles();
			   
		
		
		Difficulty = 0;
		
		if(InGame_Script.Story_Mode==true)
		{
			Missions_Script.SetDifficultiesAndPatchesType();
		
			// The table holds 13 entries per world. World 2, mission 3 reads index 13+2 = 15.
			Difficulty=(int)(Missions_Script.StartingDifficulties[(Missions_Script.Curr_World-1)*13+ Missions_Script.CurrentMission_CW -1]);
			SavedDifficulty=Difficulty;
		
		}
		
		SetValuesAccordingToDifficulty();
		
		Missions_Script.Clear_Road=false;
	}
	
	
	
	public virtual void Update ()
	{
	
	// While the road is cleared or in tutorial, nothing spawns, and StartParcent follows the
	// player. When that state ends, spawning resumes from the current spot instead of a point left
	// behind.
	if(Missions_Script.Clear_Road || InGame_Script.Tut_Mode==true)
	StartParcent=CheckPoints_Main_Script.CurrentPercent;
	else
	{
	// Once progress falls back under 10%, the threshold resets to 0.1 and the spawn window reopens
	// there.
	if(CheckPoints_Main_Script.CurrentPercent < 0.1f)
		StartParcent=0.1f;
		
	if(CheckPoints_Main_Script.CurrentPercent >StartParcent && CheckPoints_Main_Script.CurrentPercent < 0.9f)
	ISO();
	}
	}
	
	
	
	//Instantiate_spawn_obsts
	
	private void ISO()
	{	
		
		// At Frequency 0.8, about one call in five does nothing.
		if(Random.value > Frequency)
		return;
		
		
		//Get some number
		int elementNumber = CalculateObjectToRandom();
		
		// An index of 10 means every weight was zero, so there is nothing to spawn.
		if(elementNumber >= 10)
		return;
		
		/////Randomization section
		
		//if Single mode 
		if(Random.value < MultipleFreq[elementNumber])
		ISO_Single(elementNumber);
		else
		ISO_Multiple(elementNumber);
		
		
		
		
	}//ISO
	
	
	private void ISO_Multiple(int elementNumber)
	{
		//Make multiple
		
			//Is there any Obstacles with orbs
		int CollectorCubeKey =0;
		
		bool IsThereObstaclesWithOrbs = false;
		if(Random.value < ObstaclesWithOrbsFreq)
		{
			IsThereObstaclesWithOrbs = true;
			// Picks disc, boulder or rolling boulder with equal odds.
			CollectorCubeKey = ObstaclesWithOrbsList[Random.Range(0,ObstaclesWithOrbsList.Length)];
		
			
		}	
		
		
		
		// The int overload excludes the maximum, so a disc row with MultipleNum 4 gets 2, 3 or 4
		// items. The clamp keeps a row within the remaining budget, so a budget of 1 yields a row
		// of 1.
		int RandomCount= Random.Range(2, MultipleNum[elementNumber]+1);
		
		RandomCount=Mathf.Clamp(RandomCount,0,Freqs[elementNumber]);
		
		if(elementNumber==8)
		{
			// Coin rows are 7–10 long and share one lane. With 3 lanes, maxHorizontalNum is 1, the
			// lane is -1, 0 or 1, and the shift is -15, 0 or 15.
			RandomCount= Random.Range(7, MultipleNum[elementNumber]+1);
			
			RandomCount=Mathf.Clamp(RandomCount,0,Freqs[elementNumber]);
		
		
			int maxHorizontalNum = (HorNumDistances[elementNumber]-1)/2;	
			int horMultipleRandomPos = Random.Range(-maxHorizontalNum,maxHorizontalNum+1);
			
			float horisontalShift;
			
			if(maxHorizontalNum==0)
			horisontalShift = 0;
			else
			horisontalShift = (HorDistances[elementNumber]/maxHorizontalNum)*horMultipleRandomPos;
	
		
		
		//For each instance
		for (int i = 0; i < RandomCount; i++)
		{
			
			
			
			// Each coin sits 0.015 further along the track.
			InstantiateByNumber(elementNumber,CheckPoints_Main_Script.CurrentPercent + i*0.015f,horisontalShift);
			
			//IS Collector even border to display an orb
			if(IsThereObstaclesWithOrbs==true && (i%4==0) && Freqs[CollectorCubeKey]>0)
			{
				//Get random position for Col cube
				//It doesnt matter it this process in done during Rnadom Cnt or in it's own FOR
				float posRandom = GetNewObstPosRandom(CollectorCubeKey,horMultipleRandomPos);
				
				// At i = 0, 4 and 8, an obstacle is placed at the same percentage in another lane
				// while its budget lasts, and the budget is spent here as well.
				InstantiateByNumber(CollectorCubeKey,CheckPoints_Main_Script.CurrentPercent + i*0.015f,posRandom);
				
				if(Freqs[CollectorCubeKey]>0)
				Freqs[CollectorCubeKey]-=1;
				
			}
		
			// Pushes the spawn threshold past the coins already laid, so the next spawn waits
			// until the row is behind.
			StartParcent+=0.015f;
			
			if(Freqs[elementNumber]>0)
			Freqs[elementNumber]-=1;
			}
			}
		
		else
		{	
			
			for (int i = 0; i < RandomCount; i++)	
			{
			
			
			// Non-coin rows are spaced 0.03 apart, and the -10000 sentinel gives each item its own
			// random lane.
			InstantiateByNumber(elementNumber,CheckPoints_Main_Script.CurrentPercent + i*0.03f,-10000);
			StartParcent+=0.03f;
			
			if(Freqs[elementNumber]>0)
			Freqs[elementNumber]-=1;
	
			}
		
		}	
		
		// Adds half an Increment of extra gap after any row.
		StartParcent+=Increment/2;
	
	
	}//ISO_Multiple
	
	
	
	private void ISO_Single(int elementNumber)
	{
		
		//Single
		InstantiateByNumber(elementNumber,CheckPoints_Main_Script.CurrentPercent,-10000);
		
		// For example, at difficulty 0 the next spawn waits 0.15 of the track beyond the advanced
		// threshold.
		StartParcent+=Increment;
		
		if(Freqs[elementNumber]>0)
		Freqs[elementNumber]-=1;
			
	}
	
	/// <summary>
	/// Places one pooled instance of the element at a track percentage. posRandom is a lateral
	/// shift, or -10000 to pick a lane here. Nothing is placed if the road is missed or the spot is
	/// near a Next_PC_Positions entry, but callers still advance StartParcent and spend budget.
	/// </summary>
	private  void InstantiateByNumber(int elementNumber, float Percent_Val, float posRandom)
	{
		
		Transform PfHandle=null;
		
		
		
		///////////////////////
		Vector3 position = CheckPoints_Main_Script_H.GetNextWSPointBasedOnPercent(Percent_Val);
		// Yaw and side direction come from static fields of CheckPoints_Main_Script that are read
		// together with the point.
		float rotation = - CheckPoints_Main_Script.NextCurrentAngle;
		
		Vector3 horizontalTrans= CheckPoints_Main_Script.NextSideDir;
		
		////////////	Randomize Hori pos 
		float horisontalShift;

		
		// Random lane: a gate or heart has 1 lane, giving maxHorizontalNum 0 and a shift of 0. A
		// disc has 3 lanes and shifts by -15, 0 or 15.
		if(posRandom==-10000)
		{
		int maxHorizontalNum = (HorNumDistances[elementNumber]-1)/2;
		int horRandomPos = Random.Range(-maxHorizontalNum,maxHorizontalNum+1);
			

		if(maxHorizontalNum==0)
		horisontalShift = 0;
		else
		horisontalShift = (HorDistances[elementNumber]/maxHorizontalNum)*horRandomPos;
		
		}
		else
		horisontalShift = posRandom;
		////////////	
		
		position += horizontalTrans * horisontalShift;
		
		
		////Fix the upShift
		bool Touched = false;
		RaycastHit tempHit = new RaycastHit();
		Vector3 posvec=new Vector3(0,-100,0)+ position;
		// The mask has only layer 9 set, so only road colliders can be hit.
		LayerMask roadLayer = 1 << 9;
		// Casts from 100 units above the point to 100 units below, so the road surface is found
		// even on slopes.
		Touched = Physics.Linecast(position+new Vector3(0,100,0), posvec, out tempHit, roadLayer.value);
		
		
		if(Touched == false)
		return;
		
		// The object's height comes from the road hit point, not from the checkpoint point.
		position.y = tempHit.point.y + UpDistances[elementNumber];
		
		
		//Skip if too close to one of the next positions
		for(int i=0;i< InGame_Script.Next_PC_Positions.Length;i++)
		{
			
			
			
			
			// Any entry closer than 250 units cancels the placement.
			float magnitude = (InGame_Script.Next_PC_Positions[i]-position).magnitude;
			if(magnitude < 250)
			{
				return;
			}
					
		}
			
		
		
		
		// Each branch follows the same pool pattern: take the slot at the index, then advance it
		// with wrap-around. Once every instance is out, the oldest one is moved to the new spot.
		// The object is activated, positioned and yawed before Init runs, so each reuse
		// re-initialises it.
		if(elementNumber==0)
		{	PfHandle =  Disc_PF_Handles[PF_Handles_Index[elementNumber]];
			
			PF_Handles_Index[elementNumber]+=1;
			if(PF_Handles_Index[elementNumber]>=Disc_PF_Handles.Length)
			PF_Handles_Index[elementNumber]=0;
		
			PfHandle.gameObject.SetActiveRecursively(true);
			
			PfHandle.up = tempHit.normal;
			PfHandle.position = position;
			
			PfHandle.localEulerAngles = new Vector3(0,0,0);//reset rotations
			PfHandle.Rotate(0,rotation,0);
			
			//
			Disc_Script Disc_Script_H = (PfHandle.Find("Disc_Center").GetComponent(typeof(Disc_Script)) as Disc_Script);
		
			Disc_Script_H.Init();
			
		}
		
		else if(elementNumber==1)
		{	PfHandle =  Gate_PF_Handles[PF_Handles_Index[elementNumber]];
			
			PF_Handles_Index[elementNumber]+=1;
			if(PF_Handles_Index[elementNumber]>=Gate_PF_Handles.Length)
			PF_Handles_Index[elementNumber]=0;
		
			PfHandle.gameObject.SetActiveRecursively(true);
			
			PfHandle.position = position;
			
			PfHandle.localEulerAngles = new Vector3(0,0,0);//reset rotations
			PfHandle.Rotate(0,rotation,0);
			
			//
			Gate_Script_H = (PfHandle.Find("Gate_Center_Group/Gate_Collider").GetComponent(typeof(Gate_Script)) as Gate_Script);
			
			Gate_Script_H.MoveDir = (Random.Range(0,2)*2-1);//1  or -1
			
		
			Gate_Script_H.Init();
	
			
		}
		
		else if(elementNumber==2)
		{	PfHandle =  Boulder_PF_Handles[PF_Handles_Index[elementNumber]];
			
			PF_Handles_Index[elementNumber]+=1;
			if(PF_Handles_Index[elementNumber]>=Boulder_PF_Handles.Length)
			PF_Handles_Index[elementNumber]=0;
		
			PfHandle.gameObject.SetActiveRecursively(true);
			
			PfHandle.position = position;
			
			PfHandle.localEulerAngles = new Vector3(0,0,0);//reset rotations
			PfHandle.Rotate(0,rotation,0);
			
			//
			Boulder_Script Boulder_Script_H = (PfHandle.Find("Boulder_Group/Boulder_Collider").GetComponent(typeof(Boulder_Script)) as Boulder_Script);
			
			Boulder_Script_H.Init();
		
		}
		else if(elementNumber==3)
		{	PfHandle =  Boulder_Rolling_PF_Handles[PF_Handles_Index[elementNumber]];
			
			PF_Handles_Index[elementNumber]+=1;
			if(PF_Handles_Index[elementNumber]>=Boulder_Rolling_PF_Handles.Length)
			PF_Handles_Index[elementNumber]=0;
		
			PfHandle.gameObject.SetActiveRecursively(true);
			
			PfHandle.position = position;
			
			PfHandle.localEulerAngles = new Vector3(0,0,0);//reset rotations
			PfHandle.Rotate(0,rotation,0);
			
			//
			Boulder_Rolling_Script Boulder_Rolling_Script_H = (PfHandle.Find("Boulder_Group/Boulder_Collider").GetComponent(typeof(Boulder_Rolling_Script)) as Boulder_Rolling_Script);
			
			Boulder_Rolling_Script_H.Init();
		}
		else if(elementNumber==4)
		{	PfHandle =  H_Wall_PF_Handles[PF_Handles_Index[elementNumber]];
			
			PF_Handles_Index[elementNumber]+=1;
			if(PF_Handles_Index[elementNumber]>=H_Wall_PF_Handles.Length)
			PF_Handles_Index[elementNumber]=0;
		
			PfHandle.gameObject.SetActiveRecursively(true);
			
			PfHandle.up = tempHit.normal;
			PfHandle.position = position;
			
			PfHandle.localEulerAngles = new Vector3(0,0,0);//reset rotations
			PfHandle.Rotate(0,rotation,0);
			
			
			//
			H_Wall_Script H_Wall_Script_H = (PfHandle.GetComponent(typeof(H_Wall_Script)) as H_Wall_Script);
			
			H_Wall_Script_H.Init();
		
		}
		else if(elementNumber==5)
		{	PfHandle =  Destroyer_PF_Handles[PF_Handles_Index[elementNumber]];
			
			PF_Handles_Index[elementNumber]+=1;
			if(PF_Handles_Index[elementNumber]>=Destroyer_PF_Handles.Length)
			PF_Handles_Index[elementNumber]=0;
			
			
			PfHandle.gameObject.SetActiveRecursively(true);
			
			PfHandle.up = tempHit.normal;
			PfHandle.position = position;
			
			PfHandle.localEulerAngles = new Vector3(0,0,0);//reset rotations
			PfHandle.Rotate(0,rotation,0);
			
			//
				Powerup_Script PowerUp_Script_H = (PfHandle.GetComponent(typeof(Powerup_Script)) as Powerup_Script);
				
				PowerUp_Script_H.Init();
			
		}
		else if(elementNumber==6)
		{	PfHandle =  Magnetism_PF_Handles[PF_Handles_Index[elementNumber]];
			
			PF_Handles_Index[elementNumber]+=1;
			if(PF_Handles_Index[elementNumber]>=Magnetism_PF_Handles.Length)
			PF_Handles_Index[elementNumber]=0;
			
			
			PfHandle.gameObject.SetActiveRecursively(true);
			
			PfHandle.up = tempHit.normal;
			PfHandle.position = position;
			
			PfHandle.localEulerAngles = new Vector3(0,0,0);//reset rotations
			PfHandle.Rotate(0,rotation,0);
			
			//
				Powerup_Script PowerUp_Script_H = (PfHandle.GetComponent(typeof(Powerup_Script)) as Powerup_Script);
				
				PowerUp_Script_H.Init();
				
		}
		else if(elementNumber==7)
		{	PfHandle =  God_PF_Handles[PF_Handles_Index[elementNumber]];
			
			PF_Handles_Index[elementNumber]+=1;
			
			
			if(PF_Handles_Index[elementNumber]>=God_PF_Handles.Length)
			PF_Handles_Index[elementNumber]=0;
		
			PfHandle.gameObject.SetActiveRecursively(true);
			
			PfHandle.up = tempHit.normal;
			PfHandle.position = position;
			
			PfHandle.localEulerAngles = new Vector3(0,0,0);//reset rotations
			PfHandle.Rotate(0,rotation,0);
			
			//
				Powerup_Script PowerUp_Script_H = (PfHandle.GetComponent(typeof(Powerup_Script)) as Powerup_Script);
				
				PowerUp_Script_H.Init();
				
		}
		else if(elementNumber==8)
		{	PfHandle =  Currency_PF_Handles[PF_Handles_Index[elementNumber]];
			
			PF_Handles_Index[elementNumber]+=1;
			if(PF_Handles_Index[elementNumber]>=Currency_PF_Handles.Length)
			PF_Handles_Index[elementNumber]=0;
		
			PfHandle.gameObject.SetActiveRecursively(true);
			
			PfHandle.up = tempHit.normal;
			PfHandle.position = position;
			
			PfHandle.localEulerAngles = new Vector3(0,0,0);//reset rotations
			PfHandle.Rotate(0,rotation,0);
			
			//
				Powerup_Script PowerUp_Script_H = (PfHandle.GetComponent(typeof(Powerup_Script)) as Powerup_Script);
				
				PowerUp_Script_H.Init();
			
		}
		else if(elementNumber==9)
		{	PfHandle =  Heart_Pickup_PF_Handles[PF_Handles_Index[elementNumber]];
			
			PF_Handles_Index[elementNumber]+=1;
			if(PF_Handles_Index[elementNumber]>=Heart_Pickup_PF_Handles.Length)
			PF_Handles_Index[elementNumber]=0;
		
			PfHandle.gameObject.SetActiveRecursively(true);
			
			PfHandle.up = tempHit.normal;
			PfHandle.position = position;
			
			PfHandle.localEulerAngles = new Vector3(0,0,0);//reset rotations
			PfHandle.Rotate(0,rotation,0);
			
			//
				Heart_Pickup_Script Heart_Pickup_Script_H = (PfHandle.GetComponent(typeof(Heart_Pickup_Script)) as Heart_Pickup_Script);
				
				Heart_Pickup_Script_H.Init();
				
				//if came already - set Freq to 0
				Heart_Pickup_Came_Already = true;
			
		}
			
	}//InsttiateByNumber
	
	
	
	
	
	
	
	
	/// <summary>
	/// Increment runs linearly from 0.15 at difficulty 0 to 0.03 at 100, e.g. 0.09 at 50. Frequency
	/// rises from 0.8 to 1.0.
	/// </summary>
	public virtual void SetValuesAccordingToDifficulty()
	{
		//Set respectively
		Increment = (Difficulty * (-0.12f))/100 +0.15f;
		Frequency = (Difficulty * (0.2f))/100 + 0.8f;
	
		// Refills every budget, so elements spent down earlier become available again.
		Freqs = new int[] {20,10,8,9,10,4,4,2,25,1};

		//IF Max Level for Destroyer and other orbs >10 > power orbs should be made
		if(InGame_Script.CurrentOrbLevels[0]==0)
		Freqs[5]=0;
		if(InGame_Script.CurrentOrbLevels[1]==0)
		Freqs[6]=0;
		if(InGame_Script.CurrentOrbLevels[2]==0)
		Freqs[7]=0;
		
		//Dificulty pattches
		if(Difficulty < 50)
		Freqs[3]=0;
		if(Difficulty < 35)
		Freqs[4]=0;
		
		if(Difficulty < 25)
		Freqs[1]=0;
		
		if(Difficulty < 15)
		Freqs[2]=0;
		
		if(Heart_Pickup_Came_Already==true  || Difficulty <50)
		Freqs[9]=0;
		
		//Obstacle with orbs
		ObstaclesWithOrbsFreq = (Difficulty * (0.6f))/100+0.1f;
		
		
	}
	
	
	/// <summary>
	/// Called once per difficulty step. Outside bonus patches, difficulty grows by 7 from the saved
	/// value. A bonus patch sets it to 0 and keeps the old value to resume from.
	/// </summary>
	public virtual void IncreaseDifficulty()
	{
		if(InGame_Script.Tut_Mode == true)
		return;
	
	
		if(PatchesRandomizer.BonusPatch==true)
		{
			// For example, at saved difficulty 42 the bonus patch plays at 0, and the next call
			// resumes at 42+7 = 49.
			SavedDifficulty = Difficulty;
			
			PatchesRandomizer.BonusPatch=false;
			Difficulty = 0;
			
			
		
		}
		else
		{		Difficulty = SavedDifficulty;
			
				Difficulty += 7;
		
		
		//hardcoding cause we are gonna have to skip an update otherwise
		if(InGame_Script.Story_Mode==true && Missions_Script.Curr_World==2)
		if(Missions_Script.CurrentMission_CW==12 || Missions_Script.CurrentMission_CW==13)
		Difficulty-=5;
		
		// Clamped to 0–100, then saved so that a bonus patch can return to it.
		Difficulty = Mathf.Clamp(Difficulty,0,MaxDifficulty);
			SavedDifficulty = Difficulty;
		}
		SetValuesAccordingToDifficulty();
		
		Energy_Main_Script.DifficultyFactor = Difficulty * 0.005f; //0 when diff is 0, 0.5 when diff is 100
	}
	
	/// <summary>
	/// Returns an element index by weighted draw over a copy of Freqs, after applying orb spacing
	/// rules, or 10 when all weights are zero. Choosing an orb resets the orb mileage.
	/// </summary>
	private int CalculateObjectToRandom()
	{
		// Below 100 mileage, orb spacing keeps restarting, so orb distances effectively count from
		// there.
		if(Controller_Script.Current_Mileage < 100)
		LastOrbMadeDistance = Controller_Script.Current_Mileage;
		
		////Choose a number according to Probabilities
		
		
		//BaseProbs controll
		
		int[] BaseProbs = (int[])Freqs.Clone();
		
		//No Destroyer, Magnetism or God orb too soon after the last one
		
		if(SomeOrbActivated==true || (Controller_Script.Current_Mileage-LastOrbMadeDistance < OrbMinDistance))
		{
			// Orbs are suppressed only in the copy, so the Freqs budgets stay untouched.
			BaseProbs[5]=0;
			BaseProbs[6]=0;
			BaseProbs[7]=0;
			
		}
		
		//SomeOrb is expected
		if(Controller_Script.Current_Mileage-LastOrbMadeDistance > OrbMaxDistance && SomeOrbActivated==false)
		{
			// More than 700 without an orb: one is forced, bypassing the normal draw.
			int randElem = GetSomeRandomOrb();
			
			if(randElem != -1)
			{
				LastOrbMadeDistance = Controller_Script.Current_Mileage;
				
				return randElem;
			}
			else
			{	BaseProbs[5]=0;
				// No orb budget is left, so orbs stay out of the normal draw.
				BaseProbs[6]=0;
				BaseProbs[7]=0;
			}
		}
		
		//Get some probability
		int i=0;
		int maxProb=0;
		for (i = 0; i < Freqs.Length; i++) 
		{
			maxProb+=BaseProbs[i];
		}
		// rand falls in 1..total. With weights 20,0,0,0,0,4,4,2,25,0 the total is 55: 1–20 picks
		// 0, 21–24 picks 5, 25–28 picks 6, 29–30 picks 7 and 31–55 picks 8.
		int rand = Random.Range(1,maxProb+1);
		
		int midMaxProb=0;
		for (i = 0; i < BaseProbs.Length; i++) 
		{
			midMaxProb+= BaseProbs[i];
			// If the total is 0, rand is 1 and never reaches the running sum, so i ends at 10.
			if(rand <= midMaxProb)
			break;	
		}
		
		
		//Reset Distance
		switch(i)
		{	case 5:
			case 6:
			case 7:
				// A normally drawn orb also restarts the spacing.
				LastOrbMadeDistance = Controller_Script.Current_Mileage;
		
			break;
		}
		
		
		return  i;
	}//CalculateObjectToRandom
	
	/// <summary>
	/// Draws among orbs 5–7 by their Freqs budgets. With 4,4,2, rand 1–4 picks 5, 5–8 picks 6 and
	/// 9–10 picks 7.
	/// </summary>
	private int GetSomeRandomOrb()
	{
		int i=0;
		
		int maxProb=0;
		for (i = 5; i < 8; i++) 
		{
			maxProb+=Freqs[i];
		}
		int rand = Random.Range(1,maxProb+1);
		
		
		int midMaxProb=0;
		for (i = 5; i < 8; i++) 
		{
			midMaxProb+= Freqs[i];
			if(rand <= midMaxProb)
			break;	
		}
		
		// A zero budget total leaves i at 8, which is reported as -1.
		return i >=8 ? -1 : i; 
	}//GetSomeRandomOrb
	
	
	/// <summary>
	/// Returns a lateral shift for an obstacle beside a coin row, whose lane index is horRandomNum.
	/// It steps a random number of lanes across and wraps once, which keeps the result within
	/// -max..max.
	/// </summary>
	private float GetNewObstPosRandom(int ObstElementNumber, int horRandomNum)
	{
		float horisontalShift; 
	
		int maxHorizontalNum = (HorNumDistances[ObstElementNumber]-1)/2;
		
		int newRelNum = 0;
		
		// Element 3 may step the full lane count, which wraps back onto the coin lane: lane -1 + 3
		// = 2, wrapping to -1. The others step 1 or 2 of 3 lanes and always land elsewhere.
		if(ObstElementNumber==3) //Boulder
		newRelNum = Random.Range(1,HorNumDistances[ObstElementNumber]+1)	;
		else
		newRelNum = Random.Range(1,HorNumDistances[ObstElementNumber])	;
		
		int newObstHorRandomNum = horRandomNum + newRelNum;
		
		
		// With coin lane 1 and a step of 2, 3 exceeds 1 and wraps to 0.
		if(newObstHorRandomNum > maxHorizontalNum)
		newObstHorRandomNum -= HorNumDistances[ObstElementNumber];
		
		if(maxHorizontalNum == 0)
		horisontalShift = 0;
		else
		horisontalShift = (HorDistances[ObstElementNumber]/maxHorizontalNum)*newObstHorRandomNum;
		
		
	
		
		
		
		return horisontalShift;
	}
	
	
	
	/// <summary>
	/// Creates every pool once under the "PF_Handles_Group" object. InstantiateByNumber only moves
	/// and reactivates these instances.
	/// </summary>
	private void Set_PF_Handles()
	{
		int i =0;
		
		PF_Handles_Group_T = GameObject.Find("PF_Handles_Group").transform;
		
		// Each pool holds twice the Freqs values set in Start: 50 discs, 14 gates, 8 of each of
		// orbs 5 and 6, and 4 of orb 7.
		Disc_PF_Handles = new Transform[Freqs[0]*2];
		Gate_PF_Handles = new Transform[Freqs[1]*2];
		Boulder_PF_Handles = new Transform[Freqs[2]*2];
		Boulder_Rolling_PF_Handles = new Transform[Freqs[3]*2];
		H_Wall_PF_Handles = new Transform[Freqs[4]*2];
		Destroyer_PF_Handles = new Transform[Freqs[5]*2];
		Magnetism_PF_Handles = new Transform[Freqs[6]*2];
		God_PF_Handles = new Transform[Freqs[7]*2];
		Currency_PF_Handles = new Transform[Freqs[8]*2];
		// A single heart instance matches the single heart allowed.
		Heart_Pickup_PF_Handles = new Transform[1];

		
		
		for (i = 0; i < Disc_PF_Handles.Length; i++) 
		{
			Disc_PF_Handles[i] = ((GameObject) Instantiate(Disc_PF,new Vector3(0,0,0), new Quaternion())).transform;
			Disc_PF_Handles[i].parent = PF_Handles_Group_T;
		}
		
		for (i = 0; i < Gate_PF_Handles.Length; i++) 
		{
			Gate_PF_Handles[i] = ((GameObject) Instantiate(Gate_PF,new Vector3(0,0,0), new Quaternion())).transform;
			Gate_PF_Handles[i].parent = PF_Handles_Group_T;
		}	
		
		for (i = 0; i < Boulder_PF_Handles.Length; i++) 
		{
			Boulder_PF_Handles[i] = ((GameObject) Instantiate(Boulder_PF,new Vector3(0,0,0), new Quaternion())).transform;
			Boulder_PF_Handles[i].parent = PF_Handles_Group_T;
		}	
		
		for (i = 0; i < Boulder_Rolling_PF_Handles.Length; i++) 
		{
			Boulder_Rolling_PF_Handles[i] = ((GameObject) Instantiate(Boulder_Rolling_PF,new Vector3(0,0,0), new Quaternion())).transform;
			Boulder_Rolling_PF_Handles[i].parent = PF_Handles_Group_T;
		}	
		
		for (i = 0; i < H_Wall_PF_Handles.Length; i++) 
		{
			H_Wall_PF_Handles[i] = ((GameObject) Instantiate(H_Wall_PF,new Vector3(0,0,0), new Quaternion())).transform;
			H_Wall_PF_Handles[i].parent = PF_Handles_Group_T;
		}	
		
		for (i = 0; i < Destroyer_PF_Handles.Length; i++) 
		{
			// Orbs_PFs entries 0, 1 and 2 supply elements 5, 6 and 7 respectively.
			Destroyer_PF_Handles[i] = ((GameObject) Instantiate(Orbs_PFs[0],new Vector3(0,0,0), new Quaternion())).transform;
			Destroyer_PF_Handles[i].parent = PF_Handles_Group_T;
		}
		for (i = 0; i < Magnetism_PF_Handles.Length; i++) 
		{
			Magnetism_PF_Handles[i] = ((GameObject) Instantiate(Orbs_PFs[1],new Vector3(0,0,0), new Quaternion())).transform;
			Magnetism_PF_Handles[i].parent = PF_Handles_Group_T;
		}	
		
		for (i = 0; i < God_PF_Handles.Length; i++) 
		{
			God_PF_Handles[i] = ((GameObject) Instantiate(Orbs_PFs[2],new Vector3(0,0,0), new Quaternion())).transform;
			God_PF_Handles[i].parent = PF_Handles_Group_T;
		}	
		
		for (i = 0; i < Currency_PF_Handles.Length; i++) 
		{
			Currency_PF_Handles[i] = ((GameObject) Instantiate(Currency_PF,new Vector3(0,0,0), new Quaternion())).transform;
			Currency_PF_Handles[i].parent = PF_Handles_Group_T;
		}
		
		for (i = 0; i < Heart_Pickup_PF_Handles.Length; i++) 
		{
			Heart_Pickup_PF_Handles[i] = ((GameObject) Instantiate(Heart_Pickup_PF,new Vector3(0,0,0), new Quaternion())).transform;
			Heart_Pickup_PF_Handles[i].parent = PF_Handles_Group_T;
		}	
		
		
		
		
		
	}//Set_PF_Handles
	

}//Elements_Generator_Script
