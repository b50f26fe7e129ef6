using UnityEngine;


/// <summary>
/// Draws the on-screen buttons for the AR view with IMGUI, sized by GUIUtilities.SizeFactor, which
/// is read again each frame. Each button is 200 by 100 scaled units and sits on the right edge:
/// Back in the bottom corner, BG above it, and the marker switch at the top.
/// </summary>
public class WLGUI : MonoBehaviour {
	public GUIStyle buttonTextStyle;
	private float SizeFactor;

	public Transform cameraPlane;
	public metaioSDK sdk;
	private int markerID=0;
	private string[] markerFileName={"TrackingData_IDMarker.xml",
									"TrackingData_PictureMarker.xml"};
	private string[] markerName={"ID","Picture"};
	public bool isShowBack;
	public bool isShowBG;
	public bool isShowMarker;
	private float waitingTime;
	// Use this for initialization
	void Start () {
		SizeFactor = GUIUtilities.SizeFactor;
		waitingTime=0;
	}
	
	// Update is called once per frame
	void Update () {
		SizeFactor = GUIUtilities.SizeFactor;
	}
	
	void OnGUI()
	{


		if(isShowBack){
			// With the back button shown, Escape loads MainMenu; the Escape check at the end quits
			// only when it is hidden.
			if(GUIUtilities.ButtonWithText(new Rect(Screen.width-200 *SizeFactor, Screen.height-100*SizeFactor, 200 * SizeFactor, 100  * SizeFactor), "Back",null, buttonTextStyle)
		   				|| (Input.GetKeyDown(KeyCode.Escape))
					)
			{	
				// A flag is saved in PlayerPrefs before MainMenu is loaded.
				PlayerPrefs.SetInt("backFromARScene",1);
				Application.LoadLevel("MainMenu");
			}
		}
		if(isShowBG){
		if(GUIUtilities.ButtonWithText(new Rect(Screen.width-200 *SizeFactor, Screen.height-200*SizeFactor, 200 * SizeFactor, 100  * SizeFactor), "BG",null, buttonTextStyle) ){
				// The BG button toggles the visibility of the camera background plane.
				if(cameraPlane.renderer.enabled){
					cameraPlane.renderer.enabled=false;
				}else{
					cameraPlane.renderer.enabled=true;
				}
				
			}
		}
		if(isShowMarker){
		// The button shows the name of the current marker type. Each press moves to the next of
		// the two types, wrapping from 1 back to 0, and loads the tracking configuration file at
		// the same index.
		if(GUIUtilities.ButtonWithText(new Rect(Screen.width-200 *SizeFactor, 0, 200 * SizeFactor, 100  * SizeFactor), markerName[markerID],null, buttonTextStyle) ){
				markerID++;
				if(markerID>=markerName.GetLength(0)){
					markerID=0;
				}
				sdk.setTrackingConfigurationFromResource(markerFileName[markerID]);
			}
		}
		if(!isShowBack && Input.GetKeyDown(KeyCode.Escape))
			Application.Quit();
		
	}
}
