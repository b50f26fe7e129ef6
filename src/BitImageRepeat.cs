using UnityEngine;

/// <summary>
/// Cycles through _images, advancing every _freq seconds. The list must be non-empty because Start
/// reads index 0.
/// </summary>
public class BitImageRepeat : MonoBehaviour {
	public Texture2D[] _images;
	private float _count;
	public float _freq=1;
	private int _index;
	
	// Use this for initialization
	void Start () {
		_index=0;
		transform.renderer.material.mainTexture=_images[_index];
	}
	
	// Update is called once per frame
	void Update () {
		_count+=Time.deltaTime;
		if(_count>_freq){
			_index++;
			if(_index>=_images.GetLength(0)){
				_index=0;
			}
			transform.renderer.material.mainTexture=_images[_index];
			_count=0;
		}
	}
}
