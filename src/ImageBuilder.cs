/*
 * Every 100th frame, clones refObj as a child of this object and gives the clone its own copy of
 * refMaterial textured with textureList[0]. The clone is scaled to a tenth of that texture's pixel
 * size, so a 512x256 texture gives a scale of (51.2, 1, 25.6), and it is placed at local z equal
 * to posZ.
 */
using UnityEngine;




public class ImageBuilder : MonoBehaviour {
	public GameObject refObj;
	public Material refMaterial;
	public Texture2D[] textureList;

	private int count;
	// Use this for initialization
	void Start () {
		count=0;
	}
	
	// Update is called once per frame
	void Update () {
		count++;
		if(count%100==0){
			createImage(0,50);
		}
	}
	
	public GameObject createImage(int id,float posZ){
		GameObject obj=(GameObject)Instantiate(refObj,transform.position,refObj.transform.rotation);
		// Each clone gets its own material, so a later texture change on one clone leaves
		// refMaterial and the other clones as they are.
		Material mat=(Material)Instantiate(refMaterial,Vector3.zero,Quaternion.identity);
		
		obj.transform.parent=transform;
		
		obj.transform.localScale=new Vector3(	textureList[0].width/10f,
		                                     		1,
		                                     		textureList[0].height/10f);
		obj.transform.localPosition=new Vector3(	obj.transform.localPosition.x,
		                                     		obj.transform.localPosition.y,
		                                     		posZ);
		
		mat.name="cloneMaterial";
		mat.mainTexture=textureList[0];
		
		obj.renderer.material=mat;

		return obj;
	}
}
