using UnityEngine;



/// <summary>
/// Slides from the start position by moveDelta once per 1/speedFactor seconds, then jumps back to
/// the start.
/// </summary>
public class BitMove : MonoBehaviour {
	public Vector3 moveDelta=Vector3.zero;
	public float speedFactor=1.0f;
	private Vector3 startPos,endPos;
	private float countTime;
	// Use this for initialization
	void Start () {
		startPos=transform.position;
		endPos=transform.position+moveDelta;
		countTime=0;
	}
	
	// Update is called once per frame
	void Update () {
		
		countTime=countTime+Time.deltaTime*speedFactor;
		transform.position=Vector3.Lerp(startPos,endPos,(countTime));
		if(countTime>1){
			countTime=0;
		}
	}
}
