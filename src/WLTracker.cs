/*
 * Reads marker poses from metaioSDK each frame and places one object per marker id (1 to
 * cosIDNum), showing or hiding its renderers by tracking state. It also drives a light flash on
 * the marker last passed to setHurtState or setScoreState. Other code queries it for which ids are
 * visible and where they are on screen. Index 0 of objects and cosIDState is never used as an id.
 */
using UnityEngine;

public class WLTracker : MonoBehaviour {

	public int cosIDNum;	   
	public Light sceneLight;
	public Transform[] objects;
	public Camera cam;
	
	private bool[] cosIDState;
	private float[] trackingValues;
	
	float fixPosZ = 150;
	
	float posFactorX = 1.0f;
	float posFactorY = 1.0f;
	
	int effectIndex = 1;
	
	// Use this for initialization
	void Start () 
	{
		trackingValues = new float[7];
		// Sized cosIDNum+1 so ids index the array directly; objects needs at least as many
		// entries.
		cosIDState = new bool[cosIDNum+1];

		count = 0;

		// Scale applied to tracked positions, chosen by screen height; any height not listed uses
		// 2.6.
		if(Screen.height == 768)
		{
			posFactorX = 1.6f; //ipad
			posFactorY = 1.6f;
			
			
		}
		else if(Screen.height == 1536)
		{
			posFactorX = 2.1f; //ipad retina
			posFactorY = 2.1f;
		}
		else if(Screen.height == 640)
		{
			posFactorX = 2.6f; //iphone
			posFactorY = 2.6f;
		}
		else if(Screen.height == 1080)
		{
			posFactorX = 2.6f; //nexus7
			posFactorY = 2.6f;
		}
		else
		{
			posFactorX = 2.6f; //nexus7
			posFactorY = 2.6f;
		}
	}

	
	// Update is called once per frame
	void Update () 
	{
		for(int i = 1; i <= cosIDNum; i++)
		{
			// Fills trackingValues, which are read below as position in 0-2 and rotation
			// quaternion x,y,z,w in 3-6; a positive result is treated as tracked.
			float trackState = metaioSDK.getTrackingValues(i, trackingValues);
			
			if(trackState > 0)
			{
				
				Quaternion rotationQuat;
				rotationQuat.x = trackingValues[3];
				rotationQuat.y = trackingValues[4];
				rotationQuat.z = trackingValues[5];
				rotationQuat.w = trackingValues[6];
				
				objects[i].transform.rotation = rotationQuat;
				
				// The rotation is reassigned every frame, so this extra turn is a fixed offset,
				// not a spin.
				objects[i].RotateAround(Vector3.up,3.0f);

				Vector3 posTemp = new Vector3();

				
				posTemp.x = trackingValues[0] * posFactorX;		//3dpara
				posTemp.y = trackingValues[1] * posFactorY;
				
				// Modes 1 and 2 both clamp y to at most 0; any other mode leaves it unchanged.
				if(restrictMode == 1)
				{
					if(posTemp.y > 0) 
					{
						posTemp.y = 0;
					}
				}
				else if(restrictMode == 2)
				{
					if(posTemp.y > 0) 
					{
						posTemp.y = 0;
					}
				}

				posTemp.z = trackingValues[2];
				
				posTemp.z = fixPosZ;
				posTemp.x = -1 * posTemp.x;
				objects[i].transform.position = posTemp;
				
				enableRenderingChilds(i, true);
				if(i == effectIndex  )
				{
					// Score flashes take priority over hurt flashes. Every 4th frame in this
					// branch toggles the light between white and the effect colour while both
					// countdowns run down, and below 0.1 the light returns to white. The flash
					// only advances while this marker is tracked.
					if(scoreCountDown > 0.1f)
					{
						scoreCount++;
						
						if(scoreCount > 3)
						{
							if(usedColor == Color.white) 
								usedColor = Color.yellow;
							else 
								usedColor = Color.white; 
							
							scoreCount = 0; 
						}
						
						sceneLight.color = usedColor;
						
						scoreCountDown -= Time.deltaTime;
						hurtCountDown -= Time.deltaTime;
						if(scoreCountDown < 0.1f)
						{
							scoreCountDown = 0;
							sceneLight.color = Color.white;
						}
					}
					else if(hurtCountDown > 0.1f)
					{
						hurtCount++;
						
						if(hurtCount > 3)
						{
							if(usedColor == Color.white) 
								usedColor = Color.red;
							else 
								usedColor = Color.white; 
							
							hurtCount = 0; 
						}
						
						sceneLight.color = usedColor;
						
						hurtCountDown -= Time.deltaTime;
						if(hurtCountDown < 0.1f)
						{
							hurtCountDown = 0;
							sceneLight.color = Color.white;
						}
					}
				}
			}
			else 
			{
				enableRenderingChilds(i, false);
			}
		}
	}

	
	float hurtCountDown;
	int hurtCount;
	int count;

	
	Color usedColor;
	
	
	
	/// <summary>
	/// Refuses while a hurt flash still has more than 0.1 s left; otherwise it cancels any score
	/// flash and starts a 2 s red one.
	/// </summary>
	public bool setHurtState(int index)
	{
		if(hurtCountDown > 0.1f) //fix for normal pinata can be continues hurted
		{
			return false;
		}
		
		
		effectIndex = index;
		
		scoreCountDown = 0.0f;
		hurtCountDown = 2.0f;
		hurtCount = 0;
		
		usedColor = Color.red;
		
		return true;
	}
	
	public bool setScoreState(int index)
	{
		effectIndex = index;
		
		scoreCountDown = 2.0f;
		scoreCount = 0;
		
		usedColor = Color.yellow;
		
		return true;
	}

	
	float scoreCountDown;
	int scoreCount;

	int restrictMode;
	public void setRestrictMode(int mode)
	{
		restrictMode = mode;
	}

	
	void enableRenderingChilds(int index,bool enable)
	{
		Renderer[] rendererComponents = objects[index].GetComponentsInChildren<Renderer>();
		
		// Enable rendering:
		foreach (Renderer component in rendererComponents)
		{
			component.enabled = enable;
		}
		cosIDState[index] = enable;
	}

	/// <summary>
	/// Lowest visible id, or 0 when none is tracked.
	/// </summary>
	public int getEnabledCosID()
	{
		for(int i = 1; i <= cosIDNum; i++)
		{
			if(cosIDState[i])
			{
				return i;
			}
		}
		return 0;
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
	
	public Vector3 getCosIDScreenPos(int index)
	{
		if(index > 0 && index <= cosIDNum)
		{
			return cam.WorldToScreenPoint(objects[index].transform.position);
			
		}
		return Vector3.zero;
	}

}
