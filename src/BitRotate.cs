/*
 * Swings an object to and fro around its local forward axis between two rotations, which it builds
 * from the start rotation.
 */
using UnityEngine;



public class BitRotate : MonoBehaviour {

	public float speedFactor=1.0f;
	public float delayTime;
	private Quaternion startRot,endRot,backupRot;
	private float countTime;
	private int state=0;
	// Use this for initialization
	void Start () {
		backupRot=transform.rotation;
		// Rotating -0.25 and then +0.5 places startRot and endRot 0.25 on either side of the
		// original rotation.
		transform.RotateAroundLocal(Vector3.forward,-0.25f);
		startRot=transform.rotation;
		transform.RotateAroundLocal(Vector3.forward,0.5f);
		endRot=transform.rotation;
		countTime=delayTime;
	}
	
	// Update is called once per frame
	void Update () {
		if(state==0){
			countTime=countTime+Time.deltaTime*speedFactor;
		}else{
			countTime=countTime-Time.deltaTime*speedFactor;
		}
		transform.rotation=Quaternion.Lerp(startRot,endRot,(countTime));
		// The 1.2 and -0.2 bounds make the object pause at each end, because Lerp clamps t outside
		// 0..1.
		if(countTime>1.2f){
			state=1;
		}else if(countTime<-0.2f){
			state=0;
		}
	}
}
