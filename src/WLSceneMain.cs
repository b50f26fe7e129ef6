using UnityEngine;


/// <summary>
/// Main menu scene. It is idle (state -1) until sceneStart sets state 0. While in state 0 it takes
/// two kinds of input. A tracked marker held near the game or facts button fills a cooldown bar. A
/// tap on the facts button opens a popup of choices, and a tap on the game button opens a warning
/// popup. State 99 means a popup is open, and state 1 means finished. WLControl reads value 0, the
/// mode (0 for game, 1 for facts), and value 1, the selected ID.
/// </summary>
public class WLSceneMain : MonoBehaviour, IWLSceneControl {
	public WLUtil wlUtil;
	public Transform _game,_gameWord;
	private float _gameCount;
	public Transform _facts,_factsWord;
	private float _factsCount;
	public Transform _freeplay,_freeplayWord;

	public Transform _brick1,_brick2;
	public Transform _todo;
	public Transform _popWarning,_popSelect;
	public Transform[] _popSelectedItem;
	private int choiceCosID;

	private int sceneState=-1;
	
	private int selectedMode,finalSelectedID;
	private int cosID;

	private string _markerURL="http://service.example/kvs/kvs.php?bid=9001&mid=001";
	
	// Use this for initialization
	void Start () {
}
	
	// Update is called once per frame
	void Update () {
		if(sceneState==0){
			choiceCosID=wlUtil.getEnabledCosID();
			// getEnabledCosID returns 0 or less when no marker is tracked, in which case only
			// touch input is checked.
			if(choiceCosID>0){
				float distance=wlUtil.getDistanceWithCosID(choiceCosID,_game.position);
				// The marker must stay within 80 units for longer than buttonCoolDown seconds.
				// Moving out of range resets the counter and hides the bar.
				if(distance<80){
					wlUtil.changeClickImage(_game,1);
					wlUtil.changeClickImage(_gameWord,1);
					_gameCount+=Time.deltaTime;

					// The bar fraction is counter divided by cooldown; for example, 1 second with
					// a 2 second cooldown shows 0.5.
					wlUtil.enableBar(0,choiceCosID,_gameCount/wlUtil.buttonCoolDown);
					if(_gameCount>wlUtil.buttonCoolDown){
						wlUtil.playSE(WLUtil.eSE.SELECT,false);
						sceneState=1;
						finalSelectedID=choiceCosID;
						selectedMode=0;
						
						wlUtil.disableBar(999);
					}
				}else{
					_gameCount=0;
					wlUtil.disableBar(0);
					wlUtil.changeClickImage(_game,0);
					wlUtil.changeClickImage(_gameWord,0);
				}
				
				
				distance=wlUtil.getDistanceWithCosID(choiceCosID,_facts.position);
				if(distance<80){
					wlUtil.changeClickImage(_facts,1);
					wlUtil.changeClickImage(_factsWord,1);
					_factsCount+=Time.deltaTime;
					
					wlUtil.enableBar(1,choiceCosID,_factsCount/wlUtil.buttonCoolDown);
					if(_factsCount>wlUtil.buttonCoolDown){
						wlUtil.playSE(WLUtil.eSE.SELECT,false);
						sceneState=1;
						finalSelectedID=choiceCosID;
						selectedMode=1;

						wlUtil.disableBar(999);
					}
				}else{
					_factsCount=0;
					wlUtil.disableBar(1);
					wlUtil.changeClickImage(_facts,0);
					wlUtil.changeClickImage(_factsWord,0);
				}
			}
			
			
			if(wlUtil.getClickStatus(_facts)==1){
				wlUtil.changeClickImage(_facts,1);
				wlUtil.changeClickImage(_factsWord,1);

				// The click flag is cleared so that the press is not read again on the next frame.
				_facts.SendMessage("notifyReset");
				sceneState=99;
				_popSelect.gameObject.SetActive(true);
				for(int i=0;i<_popSelectedItem.GetLength(0);i++){
					wlUtil.changeClickImage(_popSelectedItem[i],0);
				}
				wlUtil.playSE(WLUtil.eSE.SELECT,false);
			}
			if(wlUtil.getClickStatus(_game)==1){
				wlUtil.changeClickImage(_game,1);
				wlUtil.changeClickImage(_gameWord,1);
				
				_game.SendMessage("notifyReset");
				sceneState=99;
				_popWarning.gameObject.SetActive(true);
				wlUtil.playSE(WLUtil.eSE.SELECT,false);
			}
			
		}else if(sceneState==99){
			if(wlUtil.getClickStatus(_popWarning)==1){
				wlUtil.changeClickImage(_game,0);
				wlUtil.changeClickImage(_gameWord,0);
				
				sceneState=0;
				_popWarning.SendMessage("notifyReset");
				_popWarning.gameObject.SetActive(false);
				
				// Tapping the warning opens the web address in _markerURL and returns to the menu
				// without finishing the scene.
				Application.OpenURL(_markerURL);
				
			}else{
				for(int i=0;i<_popSelectedItem.GetLength(0);i++){
					if(wlUtil.getClickStatus(_popSelectedItem[i])==1){
						wlUtil.changeClickImage(_popSelectedItem[i],1);
						sceneState=1;
						
						
						// Popup item i selects ID i+1 in facts mode.
						finalSelectedID=i+1;
						selectedMode=1;

						wlUtil.playSE(WLUtil.eSE.SELECT,false);
						// The return keeps the touch-outside check below from setting sceneState
						// back to 0 in the same frame.
						return;
					}
				}
				// In this frame, any new touch that has not hit an item closes whichever popup is
				// open and clears the button highlights.
				if(Input.touchCount>0){
					if(Input.GetTouch(0).phase==TouchPhase.Began){
						//touch if not button
						sceneState=0;
						if(_popWarning.gameObject.activeSelf==true){
							wlUtil.changeClickImage(_game,0);
							wlUtil.changeClickImage(_gameWord,0);
							_popWarning.SendMessage("notifyReset");
							_popWarning.gameObject.SetActive(false);
						}
						if(_popSelect.gameObject.activeSelf==true){
							wlUtil.changeClickImage(_facts,0);
							wlUtil.changeClickImage(_factsWord,0);
							_popSelect.gameObject.SetActive(false);
						}
					}
				}
			}
			
		}
	}
	
	public void sceneInit(){
		choiceCosID=0;
		
		wlUtil.changeClickImage(_game,0);
		wlUtil.changeClickImage(_gameWord,0);
		wlUtil.changeClickImage(_facts,0);
		wlUtil.changeClickImage(_factsWord,0);
		wlUtil.changeClickImage(_freeplay,0);
		wlUtil.changeClickImage(_freeplayWord,0);
		_freeplayWord.renderer.enabled=false;
		_todo.gameObject.renderer.enabled=false;
		_popWarning.gameObject.SetActive(false);
		_popSelect.gameObject.SetActive(false);
		for(int i=0;i<_popSelectedItem.GetLength(0);i++){
			wlUtil.changeClickImage(_popSelectedItem[i],0);
		}
		_gameCount=_factsCount=0;
		
	}
	public void sceneStart(){
		sceneState=0;
	}
	public bool isSceneFinish(){
		return sceneState==1;
	}

	
	/// <summary>
	/// Values passed in are ignored; WLControl passes none to this scene.
	/// </summary>
	public void setSceneValue(int index,int val){
	}
	public int getSceneValue(int index){
		switch(index){
			case 0:
				return selectedMode;
			case 1:
				return finalSelectedID;

		}
		// Any index other than 0 returns the selected ID.
		return finalSelectedID;
	}
}
