using UnityEngine;



/// <summary>
/// Result screen. Its setSceneValue receives the marker ID, the game state and the score from the
/// game that has just ended. sceneInit then picks the background and high-score slot from the
/// marker ID modulo 3, and saves a new high score if the score beats the stored one. Home (selected
/// 0) and restart (selected 1) are chosen by holding a marker near them for the cooldown time, and
/// home can also be tapped.
/// </summary>
public class WLSceneResult : MonoBehaviour ,IWLSceneControl{
	public WLUtil wlUtil;
	public Transform _home;
	private float _homeCount;
	public Transform _restart;
	private float _restartCount;
	public WLScore _currentScore,_highScore;
	private int workingCosID;
	private int choiceCosID;
	private int selected;
	private int cosID;
	private bool isWin=false;
	private int gameState;
	private int currentScore;

	private int sceneState=-1;
	
	
	public Texture2D[] _imgBG;
	public Transform _objBG;
	
	// Use this for initialization
	void Start () {
	}

	
	// Update is called once per frame
	void Update () {
		if(sceneState==0){
			choiceCosID=wlUtil.getEnabledCosID();
			if(choiceCosID>0){
				float distance=wlUtil.getDistanceWithCosID(choiceCosID,_home.position);
				// Buttons on this screen accept a marker within 120 units.
				if(distance<120){
					wlUtil.changeClickImage(_home,1);

					_homeCount+=Time.deltaTime;
					
					wlUtil.enableBar(1,choiceCosID,_homeCount/wlUtil.buttonCoolDown);
					if(_homeCount>wlUtil.buttonCoolDown){
						wlUtil.playSE(WLUtil.eSE.SELECT,false);
						selected=0;
						sceneState=1;

						wlUtil.disableBar(999);
					}
				}else{
					wlUtil.changeClickImage(_home,0);
					_homeCount=0;
					wlUtil.disableBar(1);
				}
				
				// The restart check measures the marker that played the game, workingCosID, and
				// not the marker that is tracked now.
				distance=wlUtil.getDistanceWithCosID(workingCosID,_restart.position);
				if(distance<120){
					wlUtil.changeClickImage(_restart,1);

					_restartCount+=Time.deltaTime;
					
					// Home uses bar slot 1 and restart uses bar slot 2.
					wlUtil.enableBar(2,workingCosID,_restartCount/wlUtil.buttonCoolDown);
					if(_restartCount>wlUtil.buttonCoolDown){
						wlUtil.playSE(WLUtil.eSE.SELECT,false);
						selected=1;
						sceneState=1;
						
						wlUtil.disableBar(999);
					}
				}else{
					wlUtil.changeClickImage(_restart,0);
					_restartCount=0;
					wlUtil.disableBar(2);
				}
			}
			if(wlUtil.getClickStatus(_home)==1){
				wlUtil.changeClickImage(_home,1);

				_home.SendMessage("notifyReset");
				selected=0;
				sceneState=1;
				wlUtil.playSE(WLUtil.eSE.SELECT,false);
			}
			
		}
	}
	
	public void sceneInit(){
		// setSceneValue must run before this. For example, workingCosID 4 gives type 1, which
		// selects _imgBG[1] and high-score slot 1.
		int type=workingCosID%3;
		_objBG.gameObject.renderer.material.mainTexture=_imgBG[type];
		
		wlUtil.changeClickImage(_home,0);
		wlUtil.changeClickImage(_restart,0);
		isWin=false;

		int highScore=SaveData.getHighScore(type);
		// Only a strictly higher score is saved; isWin makes sceneStart play the high-score sound.
		if(currentScore>highScore){
			highScore=currentScore;
			SaveData.setHighScore(type,currentScore);
			isWin=true;
		}
		_highScore.setScore(highScore);


		
	}
	public void sceneStart(){
		sceneState=0;
		if(isWin){
			wlUtil.playSE(WLUtil.eSE.RESULT_HIGH,false);
		}
		_homeCount=_restartCount=0;
	}
	public bool isSceneFinish(){
		return sceneState==1;
	}
	
	
	public void setSceneValue(int index,int val){
		switch(index){
			case 0:
			{
				workingCosID=val;
			}
			break;
			case 1:
			{
				gameState=val;
			}
			break;
			case 2:
			{
				currentScore=val;
				_currentScore.setScore(currentScore);
			}
			break;
			
		}
	}
	/// <summary>
	/// Value 1 returns gameState, which WLControl uses as the scene to return to on restart; any
	/// other index returns 0.
	/// </summary>
	public int getSceneValue(int index){
		switch(index){
		case 0:
			{
				return selected;
			}
			case 1:
			{
				return gameState;
			}
		}
		return 0;
	}
}
