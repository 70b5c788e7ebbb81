/*
 * Plays a flipbook: Start loads the numbered textures from Resources into an array, and Update
 * swaps the material's main texture at Speed frames per second. Names are TexturePrefix followed
 * by a five-digit zero-padded number, so frame 7 loads "blue_00007".
 */
using UnityEngine;

[System.Serializable]
public class ImageSeq_Loader_Script : MonoBehaviour 
{

public float Speed=10;
public int Starting_Frame;
public int Ending_Frame=40;
public string TexturePrefix="blue_";
private Material Object_Mat;
private int CurrentFrame=1;
private float CurrentFrame_float=1;
private Texture2D[] texturesArray;


public virtual void Start ()
{
 Object_Mat=renderer.material;

 Starting_Frame=Mathf.Clamp(Starting_Frame,0,99999);
 // The end frame is forced past the start frame, so the array always holds at least two textures.
 Ending_Frame=Mathf.Clamp(Ending_Frame,Starting_Frame+1,99999);
 
 texturesArray=new Texture2D[Ending_Frame-Starting_Frame+1];
 
 SetTexturesIntoArray();
}

 public virtual void Update()
{
 SetTextureInMaterial(CurrentFrame);
 
 CurrentFrame_float+=Speed*Time.deltaTime;
 CurrentFrame=(int)CurrentFrame_float;
 // Frames are 1-based, so 1 maps to array index 0; after the last frame playback wraps back to 1.
 if(CurrentFrame>texturesArray.Length)
 {
  CurrentFrame_float=1;
  CurrentFrame=1;
 }
}



void SetTexturesIntoArray()
{
  int i=0;
  int t=0;
  string Res=null;
  string ZeroSet=null;
  for(i=Starting_Frame;i<=Ending_Frame;i++)
  {
   Res=TexturePrefix;
   ZeroSet=string.Empty;
   if(i<10) ZeroSet="0000";
   else if(i<100) ZeroSet="000";
   else if(i<1000) ZeroSet="00";
   else if(i<10000) ZeroSet="0";
   Res+=ZeroSet+i;
   texturesArray[t]=Resources.Load(Res) as Texture2D;
   t++;
  }
}


void  SetTextureInMaterial  (int FrameNumber)
{
 Object_Mat.mainTexture=texturesArray[FrameNumber-1];
}

}
