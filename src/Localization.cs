/*
 * On Start, loads a texture for each listed object from a language folder chosen by the locale
 * code that wlUtil returns. gameObj[i] gets the texture path gameObjResource[i]. clickObj[i] gets
 * row i of clickObjResource as its original and changed images.
 */
using UnityEngine;


public class Localization : MonoBehaviour {
	public WLUtil wlUtil;
	public GameObject[] gameObj;
	public BitClick[] clickObj;
	private int _currentLang;

	private string[] gameObjResource={"0_touch/9 animals-01",
					"0_touch/GameWarning",
					"4/08-game over",
					"4/08-over scores"};
					
	/// <summary>
	/// Column 0 holds the normal image and column 1 the pressed image; there must be one row for
	/// each entry in clickObj.
	/// </summary>
	private string[,] clickObjResource={{"1/000-map Game word-1","1/000-map Game word-2"},
										{"1/000-map Learning fact word-1","1/000-map Learning fact word-2"},
										{"2/home1","2/home2"},
										{"4/08-restart-1","4/08-restart-2"},
										{"4/08-home-1","4/08-home-2"}};
	private string[] _prefixLang=
	{
				"L10N/en/",
				"L10N/cht/",
				"L10N/chs/",
				"L10N/fr/",
				"L10N/pl/",
				"L10N/ru/"};

	// Use this for initialization
	void Start () {
		// The locale code is used directly as an index into _prefixLang, so it must lie between 0
		// and 5; for example, 1 selects the second prefix.
		_currentLang=wlUtil.getLocaleCode();


		for(int i=0;i<gameObj.GetLength(0);i++){
			gameObj[i].renderer.material.mainTexture=(Texture2D)Resources.Load(_prefixLang[_currentLang]+gameObjResource[i],typeof(Texture2D));
		}
		for(int i=0;i<clickObj.GetLength(0);i++){
			Debug.Log("Mango gameObj="+gameObj.GetLength(0));

			clickObj[i].originalImage=(Texture2D)Resources.Load(_prefixLang[_currentLang]+clickObjResource[i,0],typeof(Texture2D));
			clickObj[i].changedImage=(Texture2D)Resources.Load(_prefixLang[_currentLang]+clickObjResource[i,1],typeof(Texture2D));
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

}
