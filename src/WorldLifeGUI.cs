/*
 * Immediate-mode buttons over the AR view. Two of them step the tracker's X and Y position
 * factors. Optional ones return to the main menu, toggle the camera background plane or switch the
 * tracking configuration. SizeFactor is refreshed each Update so the buttons follow GUIUtilities'
 * scale.
 */
using UnityEngine;

public class WorldLifeGUI : MonoBehaviour
{		
	public GUIStyle buttonTextStyle;
	
	float SizeFactor;
	
	public Transform cameraPlane;
	
	public metaioSDK sdk;
	public worldLifeTracker tracker;
	
	/// <summary>
	/// Parallel to markerName: the same index picks the file loaded and the label shown.
	/// </summary>
	private string[] markerFileName ={"TrackingData_IDMarker.xml","TrackingData_PictureMarker.xml"};   
	private string[] markerName = {"ID", "Picture"}; 
	
	private int markerID = 0;

	public bool isShowBack = false;
	public bool isShowBG = false;
	public bool isShowMarker = false;
	
	void Start()
	{
		SizeFactor = GUIUtilities.SizeFactor;	
		
		waitingTime = 0.0f;
	}

	
	// Update is called once per frame
	void Update ()
	{
		SizeFactor = GUIUtilities.SizeFactor;
	}

	float waitingTime = 0;
	
	void OnGUI()
	{
		if (GUIUtilities.ButtonWithText(new Rect(Screen.width - 200 * SizeFactor,0,200 * SizeFactor,100 * SizeFactor),"X: " + tracker.posFactorX.ToString(),null,buttonTextStyle))
		{
			// Steps by 0.1 from 1.0 and wraps back to 1.0 once past 3.0.
			tracker.posFactorX += 0.1f;
			
			if(tracker.posFactorX > 3.0f)
			{
				tracker.posFactorX = 1.0f;
			}
		}
		
		// Works like X, though this button's top sits at a fixed 150 pixels rather than a scaled
		// offset.
		if (GUIUtilities.ButtonWithText(new Rect(Screen.width - 200 * SizeFactor,150,200 * SizeFactor,100 * SizeFactor),"Y: " + tracker.posFactorY.ToString(),null,buttonTextStyle))
		{
			tracker.posFactorY += 0.1f;
			
			if(tracker.posFactorY > 3.0f)
			{
				tracker.posFactorY = 1.0f;
			}
		}

		if(isShowBack)
		{
			// Escape also counts as Back here; the check at the end of OnGUI quits the app on that
			// key only when Back is hidden.
			if (GUIUtilities.ButtonWithText(new Rect(Screen.width - 200 * SizeFactor,Screen.height - 100 * SizeFactor,200 * SizeFactor,100 * SizeFactor),"Back",null,buttonTextStyle) || Input.GetKeyDown(KeyCode.Escape) ) 
			{
				PlayerPrefs.SetInt("backFromARScene", 1);
				Application.LoadLevel("MainMenu");
			}
		}
		
		if (isShowBG && GUIUtilities.ButtonWithText(new Rect(Screen.width - 200 * SizeFactor,Screen.height - 200 * SizeFactor,200 * SizeFactor,100 * SizeFactor),"BG",null,buttonTextStyle))
		{
			// Toggles only the plane's renderer; the object itself stays active.
			if(cameraPlane.renderer.enabled)
			{
				cameraPlane.renderer.enabled = false;
			}
			else
			{
				cameraPlane.renderer.enabled = true;
			}

		}

		if (isShowMarker && GUIUtilities.ButtonWithText(new Rect(Screen.width - 200 * SizeFactor,Screen.height - 300 * SizeFactor,200 * SizeFactor,100 * SizeFactor),markerName[markerID],null,buttonTextStyle))
		{
			
			markerID++;
			
			// Cycles 0,1,0, so after a press the label names the configuration just loaded.
			if(markerID >= markerName.GetLength(0))
			{
				markerID = 0;
			}
			
			sdk.setTrackingConfigurationFromResource (markerFileName[markerID]);
			
		}

		if (!isShowBack && Input.GetKeyDown(KeyCode.Escape)) 
		{
			Application.Quit();
		}
		
	}
}
