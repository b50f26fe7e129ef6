/*
 * Swaps this object's texture between originalImage and changedImage, and keeps a touch flag that
 * notifyPressed sets to 1 and that notifyReset and changeBack clear to 0.
 */
using UnityEngine;



public class BitClick : MonoBehaviour {
	public Texture2D originalImage;
	public Texture2D changedImage;
	public int touchStatus=0;
	
	public void notifyPressed()
	{
		touchStatus=1;
	}
	public void notifyReset()
	{
		touchStatus=0;
	}
	public void change(){

		transform.renderer.material.mainTexture=changedImage;
	}
	public void changeBack(){
		touchStatus=0;

		transform.renderer.material.mainTexture=originalImage;

	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
