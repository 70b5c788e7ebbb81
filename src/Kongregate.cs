/*
 * Only on web builds: the object persists across scenes and asks the page to start Kongregate's
 * API, which calls back OnKongregateAPILoaded. On other builds it destroys itself.
 */
using UnityEngine;

public class Kongregate : MonoBehaviour {
	[System.NonSerialized]
	public static bool isKongregate;
	
	public void Start() {
		if(Game_Controller_Script.WebBuild == false)
   			Destroy (gameObject);
		else {
  			DontDestroyOnLoad(gameObject);
  			Application.ExternalEval(
			  "if(typeof(kongregateUnitySupport) != 'undefined'){" +
			  "kongregateUnitySupport.initAPI('" + gameObject.name +
			  "', 'OnKongregateAPILoaded');" +
  		"};");
		}
	}
	
	public void OnKongregateAPILoaded(object userInfoString) {
		isKongregate = true;
	}
	
	/// <summary>
	/// Submits statistics only after that callback has set isKongregate.
	/// </summary>
	public static void SubmitStatistic(string stat, int val) {
    	if(isKongregate)
    	{
    		Application.ExternalCall("kongregate.stats.submit", stat, val);
    	}
  	}

}
