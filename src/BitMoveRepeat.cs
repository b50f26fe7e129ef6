/*
 * Moves an object back and forth along moveDelta from its start position by running a lerp time up
 * and down.
 */
using UnityEngine;



public class BitMoveRepeat : MonoBehaviour {
	public Vector3 moveDelta=Vector3.zero;
	public float speedFactor=1.0f;
	public float delayTime;
	private Vector3 startPos,endPos;
	private float countTime=0;
	private int state=0;
	// Use this for initialization
	void Start () {
		startPos=transform.position;
		endPos=transform.position+moveDelta;
		// delayTime is used as the starting lerp time, so it offsets the phase of the motion.
		countTime=delayTime;
	}
	
	// Update is called once per frame
	void Update () {
		if(state==0){
			countTime=countTime+Time.deltaTime*speedFactor;
		}else{
			countTime=countTime-Time.deltaTime*speedFactor;
		}
		transform.position=Vector3.Lerp(startPos,endPos,(countTime));
		// Lerp clamps t to 0..1, so the overshoot to 1.2 or -0.2 holds the object still at each
		// end before it turns back.
		if(countTime>1.2f){
			state=1;
		}else if(countTime<-0.2f){
			state=0;
		}
	}
}
