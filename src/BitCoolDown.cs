using UnityEngine;

public class BitCoolDown : MonoBehaviour {
	public GameObject bar;
	private float count=0;
	/// <summary>
	/// p is clamped to 0..1 and used as the vertical texture offset, so the bar fills by scrolling
	/// its texture.
	/// </summary>
	public void setProgress(float p){
		Vector2 newOffset=Vector2.zero;
		if(p<0){
			p=0;
		}else if(p>1){
			p=1;
		}
		newOffset.y=p;
		bar.renderer.material.mainTextureOffset=newOffset;
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
