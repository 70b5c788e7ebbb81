using UnityEngine;

/// <summary>
/// Builds the track from 3000-unit patches, keeping current and next spawned, shuffling each
/// difficulty's list and switching from normal to medium to hard by patch count.
/// </summary>
[System.Serializable]
public class PatchesRandomizer : MonoBehaviour  {

	private CheckPoints_Main_Script CheckPoints_Main_Script_H  ;

//The limits below are how many patches will it take before the patch type will change
	public int Normal_Patches_Num_Limit  = 4;
	public int Medium_Patches_Num_Limit  = 6;
	
	public GameObject Normal_Starting_Patch  ;
	public GameObject[] Normal_Patches_GOs =new GameObject[0] ;
	
	public GameObject Medium_Starting_Patch  ;
	public GameObject[] Medium_Patches_GOs =new GameObject[0] ;

	public GameObject Hard_Starting_Patch  ;
	public GameObject[] Hard_Patches_GOs =new GameObject[0] ;

	private int Normal_P_Num  ;
	private int Medium_P_Num  ;
	private int Hard_P_Num  ;
	
	public static int Current_P_Num  = 1;
	
	public static int Current_P_Type  = 1; //1 = normal, 2 = medium, 3 = hard
	private GameObject Previous_Patch_H  ; //Other types are for story mode only
	private GameObject Current_Patch_H  ;
	private GameObject Next_Patch_H  ;
	
	private float Patch_Distance  = 3000;
	
	public static float PreviousTotalDistance  = 0; //For Replay
	
	private Transform Ball_T  ;
	
	private int[] Normal_Array  ;
	private int[] Medium_Array  ;
	private int[] Hard_Array  ;
	private int Current_Inside_Num  ; //I need this because i cant access the array if its empty in some cases
	
	private Ach_Script Ach_Script_H  ;

	private SoundManager_Script SM_Script_H  ;
	private Controller_Script Controller_Script_H  ;
	
	private Game_Controller_Script Game_Controller_Script_H  ; //For disabling or enabling the tutorial
	
	public static bool DisableTutorialOnNextCreation  ; //For disabling the tutorial on next creation
	public static int Current_P_TypeChanged  = 0; //1 if the new type has started, 2 if one later patch is created again after the the new type started
	
	public static bool BonusPatch  = false; //True when we want to make a bonus patch, false when we want to make a real one
	public void  Start (){
		// These statics outlive a scene reload, so each run resets them here.
		Current_P_Num = 1;
		Current_P_Type = 1;
		PreviousTotalDistance = 0;
		DisableTutorialOnNextCreation = false;
		Current_P_TypeChanged = 0;
		BonusPatch = false;
		
		CheckPoints_Main_Script_H = GetComponent (typeof(CheckPoints_Main_Script)) as CheckPoints_Main_Script;
		
		// Achievements and save data exist only when started from the menu; later uses check
		// LoadedFromMenu again.
		if (InGame_Script.LoadedFromMenu) {
			Ach_Script_H = GameObject.Find ("Controller").GetComponent (typeof(Ach_Script)) as Ach_Script;
			Game_Controller_Script_H = GameObject.Find ("Controller").GetComponent (typeof(Game_Controller_Script)) as Game_Controller_Script;
		}
		
		Controller_Script_H = GameObject.Find ("Ball").GetComponent (typeof(Controller_Script)) as Controller_Script;
		SM_Script_H = GameObject.Find ("Sound_Manager").GetComponent (typeof(SoundManager_Script)) as SoundManager_Script;
		
		if (InGame_Script.Story_Mode == true && Missions_Script.CurrentMissionMode > 7) //Checkpoints mode
			RemovePitsPatches();
		
		Current_P_Num = 1;
		Normal_P_Num = Normal_Patches_GOs.Length;
		Medium_P_Num = Medium_Patches_GOs.Length;
		Hard_P_Num = Hard_Patches_GOs.Length;
		
		Normal_Array = new int[Normal_P_Num];
		Medium_Array = new int[Medium_P_Num];
		Hard_Array = new int[Hard_P_Num];
		
		// Patch ids are 1-based and global across the three lists: with 5 normal and 4 medium,
		// normal is 1..5, medium 6..9 and hard starts at 10. CreateNewPatch maps an id back to its
		// list by these ranges.
		var index = 1;
		for (var g = 0; g < Normal_P_Num; g++){
			Normal_Array[g] = index++;
		}
		for (var g = 0; g < Medium_P_Num; g++){
			Medium_Array[g] = index++;
		}
		for (var g = 0; g < Hard_P_Num; g++){
			Hard_Array[g] = index++;
		}
		
		Random_Sort1(Normal_Array);
		Random_Sort1(Medium_Array);
		Random_Sort1(Hard_Array);
		
		if (InGame_Script.Story_Mode == true ) {
			Missions_Script.SetDifficultiesAndPatchesType();
			// 13 missions per world: world 2, mission 3 reads entry 15.
			Current_P_Type = Missions_Script.Patches_Types[(Missions_Script.Curr_World-1)*13 + Missions_Script.CurrentMission_CW-1];
			
			// Limits this high keep story runs on their one patch type.
			Normal_Patches_Num_Limit = 10000;
			Medium_Patches_Num_Limit = 10000;
		}
		
		if (Current_P_Type == 1) {
			Current_Patch_H = (GameObject) Instantiate(Normal_Starting_Patch, new Vector3(0, 0, 0) , Quaternion.identity);
			
			//If it's still the tutorial, the next patch should be a starting patch too
			if (InGame_Script.Tut_Mode == true ||
				(InGame_Script.Story_Mode == true && (
				Missions_Script.CurrentMission_CW == 1 ||Missions_Script.CurrentMission_CW == 3))){
				Next_Patch_H = (GameObject) Instantiate(Normal_Starting_Patch, new Vector3(Patch_Distance, 0, 0) , Quaternion.identity);
			}
			else{
				Next_Patch_H = (GameObject) Instantiate(Normal_Patches_GOs[Normal_Array[0]-1], new Vector3(Patch_Distance,0,0), Quaternion.identity);
			}
		}
		else if (Current_P_Type == 2) {
			if (!InGame_Script.Story_Mode ){
				Current_Patch_H = (GameObject) Instantiate(Medium_Starting_Patch, new Vector3(0, 0, 0) , Quaternion.identity);
			}
			else{
				Current_Patch_H = (GameObject) Instantiate(Medium_Patches_GOs[Normal_Array[0]-1], new Vector3(0,0,0), Quaternion.identity);
			}
			
			if (InGame_Script.Tut_Mode == true){
				Next_Patch_H = (GameObject) Instantiate(Medium_Starting_Patch, new Vector3(Patch_Distance, 0, 0) , Quaternion.identity);
			}
			else{
				Next_Patch_H = (GameObject) Instantiate(Medium_Patches_GOs[Normal_Array[0]-1], new Vector3(Patch_Distance,0,0), Quaternion.identity);
			}
		}
		else if (Current_P_Type == 3) {
			if (!InGame_Script.Story_Mode ){
				Current_Patch_H = (GameObject) Instantiate(Hard_Starting_Patch, new Vector3(0, 0, 0) , Quaternion.identity);
			}
			else{
				Current_Patch_H = (GameObject) Instantiate(Hard_Patches_GOs[Normal_Array[0]-1], new Vector3(0,0,0), Quaternion.identity);
			}
			
			if (InGame_Script.Tut_Mode == true){
				Next_Patch_H = (GameObject) Instantiate(Hard_Starting_Patch, new Vector3(Patch_Distance, 0, 0) , Quaternion.identity);
			}
			else{
				Next_Patch_H = (GameObject) Instantiate(Hard_Patches_GOs[Normal_Array[0]-1], new Vector3(Patch_Distance,0,0), Quaternion.identity);
			}
		}
		// The starting patch becomes the first one destroyed once the ball passes it.
		Previous_Patch_H = Current_Patch_H;
		Ball_T = GameObject.Find ("Ball").transform;
		
		InGame_Script.CurrentPatch = Current_Patch_H.gameObject;
		InGame_Script.NextPatch = Next_Patch_H.gameObject;
		((InGame_Script)GameObject.Find ("Ball").GetComponent(typeof(InGame_Script)) ).SetChildGroups();
		CheckPoints_Main_Script_H.SetCurrentPatchCPs();
		CheckPoints_Main_Script_H.SetNextPatchCPs();
		
		
		

	}
	
	public void  Update (){
		if (InGame_Script.GamePaused == true)
			return;

		
		// With 3000-unit patches the previous patch is removed once the ball passes x = 3100, then
		// 6100, and so on; the 100-unit margin keeps it on screen until the ball has cleared the
		// boundary.
		if (Ball_T.position.x > Current_P_Num*Patch_Distance+100){
			Object.Destroy(Previous_Patch_H);
			Current_P_Num++;
		}
	}
	
	public void  CreateNewPatch (){
		
		// Current_P_TypeChanged steps 1 to 2 on the creation after a difficulty switch.
		if (Current_P_TypeChanged == 1)//The new type has been created, and now we are creating 1 patch later
			Current_P_TypeChanged = 2;
		
		Previous_Patch_H = Current_Patch_H;
		Current_Patch_H = Next_Patch_H;
		
		if (InGame_Script.Tut_Mode == false){//If tutorial mode is fininshed
			// -2 and -3 ask for the medium or hard starting patch; any other value is a global id.
			var NewP = NextPatchDecider();
			if (NewP == -2) //This means that it is the first medium patch
				Next_Patch_H = (GameObject) Instantiate(Medium_Starting_Patch, new Vector3(Patch_Distance*(Current_P_Num+1), 0, 0) , Quaternion.identity);
			else if (NewP == -3) //This means that it is the first Hard patch
				Next_Patch_H = (GameObject) Instantiate(Hard_Starting_Patch, new Vector3(Patch_Distance*(Current_P_Num+1), 0, 0) , Quaternion.identity);
			else if (NewP < Normal_P_Num+1) //This means that it is a normal patch
				Next_Patch_H = (GameObject) Instantiate(Normal_Patches_GOs[NewP - 1], new Vector3(Patch_Distance*(Current_P_Num+1), 0, 0) , Quaternion.identity);
			else if (NewP < Normal_P_Num+Medium_P_Num+1) //This means that it is a medium patch
				Next_Patch_H = (GameObject) Instantiate(Medium_Patches_GOs[NewP - Normal_P_Num - 1], new Vector3(Patch_Distance*(Current_P_Num+1), 0, 0) , Quaternion.identity);
			else if (NewP < Normal_P_Num+Medium_P_Num+Hard_P_Num+1) //This means that it is a Hard patch
				Next_Patch_H = (GameObject) Instantiate(Hard_Patches_GOs[NewP -Medium_P_Num - Normal_P_Num - 1], new Vector3(Patch_Distance*(Current_P_Num+1), 0, 0) , Quaternion.identity);
			
			// In endless hard mode, every 6th patch number flags a bonus patch.
			if ((Current_P_Num % 6 == 0) && Current_P_Type == 3 && !InGame_Script.Story_Mode){//Bonus Types
				BonusPatch = true;
			}
		}
		else{
			Next_Patch_H = (GameObject) Instantiate(Normal_Starting_Patch, new Vector3(Patch_Distance*(Current_P_Num+1), 0, 0) , Quaternion.identity);
			print(Current_P_Num);
			// The first tutorial segment is one patch length, 3000.
			if (Current_P_Num == 1)//First patch = 3000
				Tut_Script.TotalPathLengths = 3000;
			else
				Tut_Script.TotalPathLengths += CheckPoints_Main_Script.Path_Length;
		}
		
		if (DisableTutorialOnNextCreation == true){
			print ("torreto");
			DisableTutorialOnNextCreation = false;
			
			if (InGame_Script.LoadedFromMenu){
				Game_Controller_Script.Tut_Mode = false;
				Game_Controller_Script_H.SaveData();
			}
		}
		
		InGame_Script.CurrentPatch = Current_Patch_H.gameObject;
		InGame_Script.NextPatch = Next_Patch_H.gameObject;
		
		((InGame_Script)GameObject.Find ("Ball").GetComponent(typeof(InGame_Script)) ).SetChildGroups();
		
		if (!InGame_Script.Story_Mode ) {
			Controller_Script_H.checkpoint();
			SM_Script_H.PlaySound(Sounds_List.Checkpoint);
		}
		
		// Running distance over all passed patches, used for replay.
		PreviousTotalDistance += CheckPoints_Main_Script.Path_Length;
		if (InGame_Script.LoadedFromMenu && !InGame_Script.Story_Mode ){//Achievement hsa been reached
			// Both achievements are judged per patch; the boost flag is reset afterwards for the
			// next patch.
			if (!(Energy_Main_Script.CurrentEnergy >= 10))
				Ach_Script_H.Ach_SpecialCase(0);
				
			if (Controller_Script.BoostNotUsed == true)
				Ach_Script_H.Ach_SpecialCase(1);
		}
		
		Controller_Script.BoostNotUsed = true;
	}
	
	
	private int NextPatchDecider (){
		int patchId= 1;
		Current_Inside_Num++;
		if (Current_P_Type == 1){
			// With limit 4 the switch happens when Current_P_Num reaches 4, so the patch spawned
			// two ahead is the first medium one.
			if (Current_P_Num + 2 > Normal_Patches_Num_Limit+1){//If the next Next patch that we want to create have reached the limit
				Current_P_Type = 2;
				Current_P_TypeChanged = 1;
				// The increment on the next call brings this back to 0, so the first shuffled
				// medium patch follows the starting one.
				Current_Inside_Num = -1; //-1 somewhere else means that we want to create the starting medium patch
			}
		}
		else if (Current_P_Type == 2){
			// With limits 4 and 6, hard starts when Current_P_Num reaches 10.
			if (Current_P_Num + 2 > Normal_Patches_Num_Limit+Medium_Patches_Num_Limit+2){
				Current_P_TypeChanged = 1;
				Current_P_Type = 3;
				print ("HARD");
				Current_Inside_Num = -1; //-1 somewhere else means that we want to create the starting hard patch
			}
		}
		
		
		if (Current_P_Type == 1){
			// When a list is used up it is reshuffled and reused from the start.
			if (Current_Inside_Num >= Normal_P_Num ){
				Current_Inside_Num = 0;
				Random_Sort2(Normal_Array);
			}
			patchId = Normal_Array[Current_Inside_Num];
		}
		else if (Current_P_Type == 2){
			if (Current_Inside_Num >= Medium_P_Num ){
				Current_Inside_Num = 0;
				Random_Sort2(Medium_Array);
			}
			if (Current_Inside_Num < 0)//-1 somewhere else means that we want to create the starting medium patch
				patchId = -2;
			else
				patchId = Medium_Array[Current_Inside_Num];
		}
		else if (Current_P_Type == 3){
			if (Current_Inside_Num >= Hard_P_Num ){
				Current_Inside_Num = 0;
				Random_Sort2(Hard_Array);
			}
			if (Current_Inside_Num < 0)//-1 somewhere else means that we want to create the starting hard patch
				patchId = -3;
			else
				patchId = Hard_Array[Current_Inside_Num];
		}
		
		return patchId;
	}
	
	private void  Random_Sort1 (int[] intArray ){
		if (InGame_Script.Story_Mode == true)
			return;

		
		var swapValue= 0;
		var randomIndex= 0;
		
		for (var g= intArray.Length-1; g > 1; g --) {
			randomIndex = Random.Range(1,(g+1));
			swapValue = intArray[g];
			intArray[g] = intArray[randomIndex];
			intArray[randomIndex] = swapValue; 
		}
		
	}
	
	/// <summary>
	/// Restores all three arrays to their ordered global ids, then shuffles the requested one
	/// (Fisher–Yates). In story mode the order is never shuffled.
	/// </summary>
	private void  Random_Sort2 (int[] intArray ){
		if (InGame_Script.Story_Mode == true)
			return;

		
		var index= 1;
		var swapValue= 0;
		var randomIndex= 0;
		
		for (var g = 0; g < Normal_P_Num; g++){
			Normal_Array[g] = index++;
		}
		for (var g = 0; g < Medium_P_Num; g++){
			Medium_Array[g] = index++;
		}
		for (var g = 0; g < Hard_P_Num; g++){
			Hard_Array[g] = index++;
		}
		
		for (var g= intArray.Length-1; g > 0; g --) {
			randomIndex = Random.Range(0,(g+1));
			swapValue = intArray[g];
			intArray[g] = intArray[randomIndex];
			intArray[randomIndex] = swapValue; 
		}
		
	}
	
	
	/// <summary>
	/// Drops every patch whose name contains "PITS" by shifting later entries left, then truncates
	/// each array by the count removed.
	/// </summary>
	private void  RemovePitsPatches (){//This function is used to remove patches that fill the screen when we are in checkpoints mode
		var i = 0;
		var j = 0;
		var Removed = 0;
		
		var Temp_GO_Array = new GameObject[1];
		
		for (i = 0; i < Normal_Patches_GOs.Length; i++){//Remove all patches in the normal array that have a pit in it
			if (Normal_Patches_GOs[i].name.Contains ("PITS"))
			{
				for (j = i ; j < Normal_Patches_GOs.Length-1; j++){//Resize the array as you remove patches
					Normal_Patches_GOs[j] = Normal_Patches_GOs[j+1];
				}
				// The freed last slot is refilled with entry 0, so the array length stays fixed
				// until the truncation below.
				Normal_Patches_GOs[Normal_Patches_GOs.Length-1] = Normal_Patches_GOs[0];//The last one is removed(since there is always one dummy patch), so that we don't get it repeated
				if (i < Normal_Patches_GOs.Length-1){
					// Recheck the same index, since a new patch has shifted into it.
					i--;
					Removed++;
				}
			}
		}
		
		Temp_GO_Array = new GameObject[Normal_Patches_GOs.Length];//New array that has the patches that we want to keep
		Temp_GO_Array = Normal_Patches_GOs;
		Normal_Patches_GOs = new GameObject[Temp_GO_Array.Length-Removed];//Assign Normal_Patches_GOs with empty GOs that will be filled in the next loop
		
		for (i = 0; i < Normal_Patches_GOs.Length; i++){//Assign Normal_Patches_GOs with the GOs in the temp array with no pit patches
			Normal_Patches_GOs[i] = Temp_GO_Array[i];
		}
		
	//The exact same thing is done for medium patches
		Removed = 0;
		for (i = 0; i < Medium_Patches_GOs.Length; i++){//Remove all patches in the medium array that have a pit in it
			if (Medium_Patches_GOs[i].name.Contains ("PITS"))
			{
				for (j = i ; j < Medium_Patches_GOs.Length-1; j++){
					Medium_Patches_GOs[j] = Medium_Patches_GOs[j+1];
				}
				Medium_Patches_GOs[Medium_Patches_GOs.Length-1] = Medium_Patches_GOs[0];
				if (i < Medium_Patches_GOs.Length-1){
					i--;
					Removed++;
				}
			}
		}
		
		Temp_GO_Array = new GameObject[Medium_Patches_GOs.Length];
		Temp_GO_Array = Medium_Patches_GOs;
		Medium_Patches_GOs = new GameObject[Temp_GO_Array.Length-Removed];
		for (i = 0; i < Medium_Patches_GOs.Length; i++){
			Medium_Patches_GOs[i] = Temp_GO_Array[i];
		}
		
		
	//The exact same thing is done for hard patches
		Removed = 0;
		for (i = 0; i < Hard_Patches_GOs.Length; i++){//Remove all patches in the hard array that have a pit in it
			if (Hard_Patches_GOs[i].name.Contains ("PITS"))
			{
				for (j = i ; j < Hard_Patches_GOs.Length-1; j++){
					Hard_Patches_GOs[j] = Hard_Patches_GOs[j+1];
				}
				Hard_Patches_GOs[Hard_Patches_GOs.Length-1] = Hard_Patches_GOs[0];
				if (i < Hard_Patches_GOs.Length-1){
					i--;
					Removed++;
				}
			}
		}
		
		Temp_GO_Array = new GameObject[Hard_Patches_GOs.Length];
		Temp_GO_Array = Hard_Patches_GOs;
		Hard_Patches_GOs = new GameObject[Temp_GO_Array.Length-Removed];
		for (i = 0; i < Hard_Patches_GOs.Length; i++){
			Hard_Patches_GOs[i] = Temp_GO_Array[i];
		}
		
		
	}
}
