/*
 * Each frame, poses this object from the tracking values of coordinate system 1, then shifts it by
 * the translation the SDK derives from the set latitude and longitude; when tracking returns zero
 * or less, the last pose is kept.
 */
using UnityEngine;

public class metaioTrackerLLA : MonoBehaviour {

	public double latitude;
	public double longitude;

	private float[] translation;
	private float[] trackingValues;
	
	// Use this for initialization
	void Start () {
		trackingValues = new float[7];
		translation = new float[3];
		translation[0]=0;translation[1]=0;translation[2]=0;
	}
	
	// Update is called once per frame
	void Update () {
		float ret = metaioSDK.getTrackingValues(1, trackingValues);
		Quaternion quat;
		Vector3 pos, nPosition;
		
		if(ret>0){
			quat.x = trackingValues[3];
			quat.y = trackingValues[4];
			quat.z = trackingValues[5];
			quat.w = trackingValues[6];
			transform.rotation = quat;
			
			pos.x = trackingValues[0];
			pos.y = trackingValues[1];
			pos.z = trackingValues[2];
			transform.position = pos;

			metaioSDK.convertLLAToTranslation(latitude, longitude, translation);

			nPosition.x = translation[0];
			nPosition.y = translation[1];
			nPosition.z = translation[2];
			// Translate uses local axes by default, so the offset follows the tracked rotation.
			this.transform.Translate(nPosition);
		}
	}
}
