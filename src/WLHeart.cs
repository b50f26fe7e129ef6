using UnityEngine;


/// <summary>
/// Shows a heart count by giving the first number of heartTrans the full image and the rest the
/// empty image. For example, number 2 with three transforms shows full, full, empty.
/// </summary>
public class WLHeart : MonoBehaviour {
	public int number;
	public Transform[] heartTrans;
	public Texture2D fullImage,emptyImage;
	// Use this for initialization
	void Start () {
		updateImageByHearts();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public int getHearts(){
		return number;
	}
	
	public void setHearts(int h){
		number=h;
		updateImageByHearts();
	}
	
	public void minusHeart(){
		// The count never drops below zero, but setHearts does not limit the value it is given.
		if(number>0){
			number--;
		}
		updateImageByHearts();
	}
	public void updateImageByHearts(){
		
		for(int i=0;i<heartTrans.GetLength(0);i++){
			if(i<number){
				heartTrans[i].renderer.material.mainTexture=fullImage;
			}else{
								
				heartTrans[i].renderer.material.mainTexture=emptyImage;
			}
		}
		
	}
}
