/*
 * Each frame, polls tracking for IDs 1 to cosIDNum, poses each matching entry of objects and shows
 * or hides its renderers, recording visibility in cosIDState for other scripts to query; index 0
 * is unused, so objects needs cosIDNum+1 entries.
 */
using UnityEngine;

public class worldLifeTracker : MonoBehaviour {
	
	public int cosIDNum;
	public Transform[] objects;
	bool[] cosIDState;
	float[] trackingValues;

	float fixPosZ = 150;

	public float posFactorX = 1;
	public float posFactorY = 1;


	// Use this for initialization
	void Start () {
		trackingValues = new float[7];
		cosIDState = new bool[cosIDNum+1];
	}
	
	// Update is called once per frame
	void Update () {
		float ret;
		
		for(int i = 1; i<=cosIDNum; i++)
		{
			ret = metaioSDK.getTrackingValues(i, trackingValues);
			Quaternion quat;
			Vector3 pos;
			
			if(ret>0){
				quat.x = trackingValues[3];
				quat.y = trackingValues[4];
				quat.z = trackingValues[5];
				quat.w = trackingValues[6];
				objects[i].transform.rotation = quat;
				
				
				pos.x = trackingValues[0]*posFactorX;
				pos.y = trackingValues[1]*posFactorY;
				pos.z = trackingValues[2];
				// Depth is pinned to fixPosZ regardless of the tracked value; only x and y follow
				// the marker, scaled by the factors.
				pos.z = fixPosZ;
				objects[i].transform.position = pos;

				enableRenderingChilds(i, true);
			}
			else
			{

				// A lost ID keeps its last pose, so getCosIDPos still returns that position.
				enableRenderingChilds(i, false);
			}
		}
		
	}
	
	void enableRenderingChilds(int index, bool enable)
	{
		foreach(Renderer obj in objects[index].GetComponentsInChildren<Renderer>() ) {
			obj.enabled = enable;
		}

		cosIDState[index] = enable;
	}


	public bool isCosIDEnabled(int index)
	{
		if(index > 0 && index <= cosIDNum)
		{
			return cosIDState[index];
		}

		return false;

	}

	public Vector3 getCosIDPos(int index)
	{
		if(index > 0 && index <= cosIDNum)
		{
			return objects[index].transform.position;
		}
		
		return Vector3.zero;
		
	}
}
