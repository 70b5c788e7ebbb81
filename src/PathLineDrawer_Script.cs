using UnityEngine;

[System.Serializable]
public class PathLineDrawer_Script : MonoBehaviour 
{

public float Path_Length;
public Vector3[] Parameterized_CPPositions;

// Walks the Catmull-Rom path through the child checkpoints (in order, in the patch's own space)
// and keeps points spaced evenly along it, so that a percent of the path is the same percent of
// its length. Patches are read in the frame they are instantiated, so this runs when the patch is
// built and the clones carry the result.
public virtual void Parameterize ()
{
 int Count=transform.GetChildCount();
 Vector3[] CPs=new Vector3[Count+2];
 for(int i=0;i<Count;i++) CPs[i+1]=transform.GetChild(i).localPosition;
 // The end points are mirrored so that the path starts and ends on the first and last checkpoints.
 CPs[0]=2f*CPs[1]-CPs[2];
 CPs[Count+1]=2f*CPs[Count]-CPs[Count-1];
 
 int Samples=(Count-1)*20;
 Vector3[] Sample_Points=new Vector3[Samples+1];
 float[] Sample_Distances=new float[Samples+1];
 Sample_Points[0]=CPs[1];
 for(int i=1;i<=Samples;i++)
 {
  Sample_Points[i]=CheckPoints_Main_Script.Interp(CPs,(float)i/Samples);
  Sample_Distances[i]=Sample_Distances[i-1]+(Sample_Points[i]-Sample_Points[i-1]).magnitude;
 }
 Path_Length=Sample_Distances[Samples];
 
 int Points=(Count-1)*4+1;
 Parameterized_CPPositions=new Vector3[Points+2];
 int j=0;
 for(int k=0;k<Points;k++)
 {
  float Wanted=Path_Length*k/(Points-1);
  while(j<Samples-1 && Sample_Distances[j+1]<Wanted) j++;
  Parameterized_CPPositions[k+1]=Vector3.Lerp(Sample_Points[j],Sample_Points[j+1],(Wanted-Sample_Distances[j])/(Sample_Distances[j+1]-Sample_Distances[j]));
 }
 Parameterized_CPPositions[0]=2f*Parameterized_CPPositions[1]-Parameterized_CPPositions[2];
 Parameterized_CPPositions[Points+1]=2f*Parameterized_CPPositions[Points]-Parameterized_CPPositions[Points-1];
}

}
