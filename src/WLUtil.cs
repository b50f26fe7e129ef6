/*
 * Central hub that game objects call. It forwards marker queries and light effects to WLTracker
 * and hearts and score to WLHeart and WLScore, and it plays music and sound effects. Update turns
 * touches into notifyPressed messages, quits on Escape and runs the BGM fade. The screen factor
 * from initPortableSetting scales hit boxes and distances and places the cool-down bar over a
 * marker.
 */
using UnityEngine;

public class WLUtil : MonoBehaviour
{
	public WLTracker tracker;

	public Camera storyCam;
	
	public Transform coolDownBar;
	public BitCoolDown coolDownScript;

	private float screenFactor;

	private float barOffsetX;
	private float barOffsetY;

	
	// Use this for initialization
	void Start ()
	{
		initPortableSetting();
		enableRenderingChilds(coolDownBar, false);
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			
			if(	touch.phase == TouchPhase.Began)
			{
				Ray ray = storyCam.ScreenPointToRay(Input.GetTouch(0).position);
				
				RaycastHit hit;
				
				// Only the first touch counts, only as it begins, up to 200 units away, and only
				// against layer 9.
				if(Physics.Raycast(ray, out hit, 200, 1 << 9))
				{
					hit.transform.SendMessage("notifyPressed");
					Debug.Log(" Touch object " + hit.transform.name);
				}
			}
		}

		if (Input.GetKeyDown(KeyCode.Escape)) 
		{
			Application.Quit();
		}

		if(isFadingBGM)
		{
			sourceBGM.volume -= fadeBGMVolume * Time.deltaTime;
			if(sourceBGM.volume <= 0)
			{
				sourceBGM.volume = 0;
				sourceBGM.Stop();
				isFadingBGM = false;
			}
		}
	}

	public int getLocaleInfo()
	{
		// Reads the country code of Java's default Locale into androidLang; TW, CN, FR, PL and RU
		// map to 1-5, anything else to 0.
		using (AndroidJavaClass localeClass = new AndroidJavaClass("java.util.Locale")) {
			using (AndroidJavaObject localeDefault = localeClass.CallStatic<AndroidJavaObject>("getDefault")) {
				Debug.Log("current lang = "+localeDefault.Call<string>("getCountry"));
				androidLang = localeDefault.Call<string>("getCountry");
			}
		}
		
		if(androidLang == "TW")
		{
			return 1;
		}
		else if(androidLang == "CN")
		{
			return 2;
		}
		else if(androidLang == "FR")
		{
			return 3;
		}
		else if(androidLang == "PL")
		{
			return 4;
		}
		else if(androidLang == "RU")
		{
			return 5;
		}
		return 0;
	}

	private string androidLang = "US";

	public int getLocaleCode()
	{
		int langCode =  getLocaleInfo();
		Debug.Log("getLocaleInfo = " + langCode);
		return langCode;
	}

	public float getScreenFactor()
	{
		return screenFactor;
	}

	public enum eBGM
	{
		MAIN
	};
	
	public enum eSE
	{
		SELECT, //0
		LEARN_TURN,	//1
		LEARN_CORRECT,	//2
		LEARN_WRONG,	//3
		GAME_SCORE,	//4
		GAME_HURT,	//5

		RESULT_HIGH,	//6
		
	};

	public AudioSource sourceBGM;
	public AudioSource sourceSE;
	
	public AudioClip[] resBGM;
	public AudioClip[] resSE;

	
	float volFactor = 1.5f;
	float[] volBGM = {0.1f};
	float[] volSE = {0.1f, 0.2f, 0.1f, 0.15f, 0.2f, 0.3f, 0.2f};

	public float buttonCoolDown= 1.0f;


	float mGlobalVolume = 0.1f;



	public void setRestrictMode(int mode)
	{
		tracker.setRestrictMode(mode);
	}

	
	public Vector3 getCosIDScreenPos(int index)
	{
		return tracker.getCosIDScreenPos(index);
	}
	
	public Vector3 getStoryObjScreenPos(Vector3 pos)
	{
		return storyCam.WorldToScreenPoint(pos);
	}
	public float getDistanceWithCosID(int cosID, Vector3 storyPos)
	{
		Vector3 cosIDPos = getCosIDScreenPos(cosID);

		Vector3 storyObjPos = getStoryObjScreenPos(storyPos);

		cosIDPos.z = 0.0f;
		storyObjPos.z = 0.0f;


		// Distances are in 768-high reference pixels: 300 pixels apart on a 1536-high screen gives
		// 150.
		return Vector3.Distance(cosIDPos,storyObjPos) / screenFactor;
	}

	public bool setHurtState(int index)
	{
		bool isSucceeded = tracker.setHurtState(index);
		if(isSucceeded)
		{
			playSE(eSE.GAME_HURT,false);
		}
		return isSucceeded;
	}

	
	public bool setScoreState(int index)
	{
		// The score sound plays on every call, while setHurtState plays its sound only if the
		// tracker accepts the hurt.
		playSE(eSE.GAME_SCORE,false);
		return tracker.setScoreState(index);
	}


	public bool isCosIDEnabled(int index)
	{
		return tracker.isCosIDEnabled(index);
	}
	public int getEnabledCosID()
	{
		return tracker.getEnabledCosID();
	}

	/// <summary>
	/// Must be set, by the inspector or setGameScript, before any heart or score call, since each
	/// of those calls dereferences them.
	/// </summary>
	public WLHeart s_heart;
	public WLScore s_score;
	
	public void setGameScript(WLHeart heart, WLScore score)
	{
		s_heart = heart;
		s_score = score;
	}
	


	public void minusGameHeart()
	{
		s_heart.minusHeart();
	}

	public int getGameHearts()
	{
		return s_heart.getHearts();
	}

	public void setGameHearts(int num)
	{
		s_heart.setHearts(num);
	}

	public void setGameScore(float num)
	{
		s_score.setScore(num);
	}

	public void addGameScore(float num)
	{
		s_score.addScore(num);
	}
	
	public float getGameScore()
	{
		return s_score.getScore();
	}


	public void changeClickImage(Transform obj, int flag)
	{
		BitClick bit;
		bit = (BitClick)obj.GetComponent(typeof(BitClick));
		if(flag == 0)
		{
			bit.changeBack();
		}
		else 
		{
			bit.change();
		}

	}
	
	public int getClickStatus(Transform obj)
	{
		BitClick bit;
		bit = (BitClick)obj.GetComponent(typeof(BitClick));

		return bit.touchStatus;
	}
	
	public void playBGM(eBGM i,bool loop)
	{
		if(loop)
		{
			sourceBGM.loop = true;
		}
		else 
		{
			sourceBGM.loop = false;
		}
		sourceBGM.clip = resBGM[(int)i];
		// Volume is the table entry times volFactor: MAIN gives 0.1 x 1.5 = 0.15.
		sourceBGM.volume = volBGM[(int)i] * volFactor;
		
		sourceBGM.Play();

	}
	
	public void playSE(eSE i,bool loop=false)
	{
		if(loop)
		{
			sourceSE.loop = true;
		}
		else 
		{
			sourceSE.loop = false;
		}
		// resSE and volSE are indexed by the eSE value, so each needs an entry per member (volSE
		// has seven). One shared source means a new effect replaces the one playing.
		sourceSE.clip = resSE[(int)i];
		sourceSE.volume = volSE[(int)i] * volFactor;
		
		sourceSE.Play();
	}
	
	/// <summary>
	/// From the call on, the BGM's volume falls to 0 over one second of frames, then the BGM stops.
	/// </summary>
	public void fadeOutBGM()
	{
		fadeBGMVolume = sourceBGM.volume;
		isFadingBGM = true;
	}

	float fadeBGMVolume;
	bool isFadingBGM;
	

	int activeID;

	/// <summary>
	/// Records active as the bar's owner, so only that owner or 999 can hide it through disableBar.
	/// </summary>
	public void enableBar(int active, int cosID,float progress)
	{
		coolDownScript.setProgress(progress);

		coolDownBar.localPosition = getCosIDStoryPos(cosID);

		enableRenderingChilds(coolDownBar, true);
		
		activeID = active;
		
	}
	
	
	public void disableBar(int active)
	{
		if(activeID == active)
		{
			enableRenderingChilds(coolDownBar, false);
			activeID = -1;
		}
		else if(active == 999) //to handle interrupt / actually it is to disable anytime.
		{
			enableRenderingChilds(coolDownBar, false);
			activeID = -1;
		}
	}

	
	void enableRenderingChilds(Transform obj,bool enable)
	{
		Renderer[] rendererComponents = obj.GetComponentsInChildren<Renderer>();
		
		// Enable rendering:
		foreach (Renderer component in rendererComponents)
		{
			component.enabled = enable;
		}
	}

	public void initPortableSetting()
	{
		// Example: Screen.height 1536 gives factor 2, and 768 gives 1.
		screenFactor = (float)Screen.height / 768;

		// On a 1024x768 screen barOffsetX is 384/768 x 1024 - 160 = 352.
		barOffsetX = 384 / (float)Screen.height * Screen.width - 160;
		barOffsetY = 384;
	}

	public Vector3 getCosIDStoryPos(int cosID)
	{
		Vector3 temp =  getCosIDScreenPos(cosID);

		// Converts marker screen pixels to the bar's local space: divide out the screen factor,
		// shift by the offsets, then fix the depth at 5.
		temp = temp / screenFactor;

		//offset due to corrdinate space diff.

		temp.x -= barOffsetX;
		temp.y -= barOffsetY;

		temp.z = 5.0f;

		return temp;
	}

}
