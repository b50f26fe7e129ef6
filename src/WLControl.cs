/*
 * Runs the app's scene flow by keeping a state number for the active scene and polling that
 * scene's IWLSceneControl each frame until it reports that it has finished. The next scene is
 * picked from the values the finished scene exposes. State 99 is a fade through a dark plane: the
 * scenes are swapped while the plane is dark, then values are passed to the new scene and it is
 * initialised, and sceneStart runs only after the plane has faded back to clear.
 */
using UnityEngine;


public class WLControl : MonoBehaviour {
	public WLUtil wlUtil;
	public Transform bluePlane;
	public Transform[] scenes;
	public int firstScene=1;
	private int sceneState;
	
	IWLSceneControl currentScenesControl;
	int currentScene,nextScene;
	int transitionState;
	float transCount;

	// Use this for initialization
	void Start () {
		Screen.sleepTimeout=SleepTimeout.NeverSleep;
		for(int i=0;i<scenes.GetLength(0);i++){
			activeAllChilds(scenes[i],false);
		}
		sceneTransition(firstScene);
	}
	
	// Update is called once per frame
	void Update () {
		if(sceneState==1){
			if(currentScenesControl.isSceneFinish()){
				int selectedMode =currentScenesControl.getSceneValue(0);
				int cosID =currentScenesControl.getSceneValue(1);
				if(selectedMode==0){
					// Maps the selected ID to game scenes 11 to 13: 4 gives 11, 5 gives 12, and 3
					// gives 10, which is replaced by 13.
					cosID=(cosID%3)+10;
					if(cosID==10){
						cosID=13;
					}
					sceneTransition(cosID);
				}
				else{
					sceneTransition(2);
				}
				
			}
			
		}else if(sceneState==2){
			if(currentScenesControl.isSceneFinish()){
				sceneTransition(1);
			}
			
		}else if(sceneState==3){
			if(currentScenesControl.isSceneFinish()){
				// Value 0 from the result scene is 0 for home, which returns to scene 1, and 1 for
				// restart, which goes to the scene number held in value 1.
				if(currentScenesControl.getSceneValue(0)==0){
					sceneTransition(1);
				}else if(currentScenesControl.getSceneValue(0)==1){
					sceneTransition(currentScenesControl.getSceneValue(1));
				}
				
				
			}
		}
		else if(sceneState==11){
			if(currentScenesControl.isSceneFinish()){
				sceneTransition(3);
			}
		}else if(sceneState==12){
			if(currentScenesControl.isSceneFinish()){
				sceneTransition(3);
			}
		}else if(sceneState==13){
			if(currentScenesControl.isSceneFinish()){
				sceneTransition(3);
			}
		}
		else if(sceneState==99){
			transCount+=Time.deltaTime;
			// When leaving state 0 at startup, the time jumps to 1.9, so the fade-in is skipped
			// and the swap and the handoff both happen on the first frame.
			if(currentScene==0 && transCount<1.9f){
				transCount=1.9f;
			}
				
			Color dark=new Color(0f,0f,0f,1f);
			Color clear=new Color(0f,0f,0f,0f);
			// Color.Lerp clamps t, so the plane is fully dark from 1.0 to 2.0 and then fades back
			// to clear between 2.0 and 3.0.
			if(transCount<2f){
				bluePlane.renderer.material.color=Color.Lerp(clear,dark,(transCount));
				if(transCount>1.1f){
					if(transitionState==0){
						activeAllChilds(scenes[currentScene],false);
						activeAllChilds(scenes[nextScene],true);
						transitionState=1;
					}
				}
				if(transCount>1.8f){
					// transitionState makes the scene swap and scenePreCondition each run once,
					// even though the time stays above these thresholds for many frames.
					if(transitionState==1){
						scenePreCondition(nextScene);
					}
					transitionState=2;
				}
			}else if(transCount<4){
				bluePlane.renderer.material.color=Color.Lerp(dark,clear,(transCount-2));
				if(transCount>3.2f){
					sceneStart(nextScene);
					sceneState=nextScene;
				}
			}
			
		}
		
	}
	private void activeAllChilds(Transform obj,bool enable){
		obj.gameObject.SetActiveRecursively(enable);
	}
	
	void sceneTransition(int newScene){
		// This must be called while sceneState still holds the scene being left; calling it during
		// state 99 would store 99 as currentScene.
		currentScene=sceneState;
		nextScene=newScene;

		transCount=0;
		transitionState=0;
		sceneState=99;

		
		if(newScene==1 && currentScene==0){
			wlUtil.playBGM(WLUtil.eBGM.MAIN,true);
		}
	}
	void scenePreCondition(int newScene){
		// The old control is kept so that the values of the finished scene can be copied into the
		// new scene before its sceneInit runs.
		IWLSceneControl previousScenesControl=currentScenesControl;
		currentScenesControl = scenes[newScene].GetComponent(typeof(IWLSceneControl)) as IWLSceneControl;
		
		if(newScene==1){
		}else if(newScene==2){
			currentScenesControl.setSceneValue(0,previousScenesControl.getSceneValue(1));
		}else if(newScene==3){
			//value 0 is working id
			currentScenesControl.setSceneValue(0,previousScenesControl.getSceneValue(0));
			currentScenesControl.setSceneValue(1,previousScenesControl.getSceneValue(1));

			currentScenesControl.setSceneValue(2,previousScenesControl.getSceneValue(2));
		}
		else if(newScene==11){
			if(currentScene==1){

				// A game scene receives the ID selected on the main scene as value 0, and its own
				// scene number as value 1.
				currentScenesControl.setSceneValue(0,previousScenesControl.getSceneValue(1));
				currentScenesControl.setSceneValue(1,11);
				
			}
		}else if(newScene==12){
			if(currentScene==1){

				currentScenesControl.setSceneValue(0,previousScenesControl.getSceneValue(1));
				currentScenesControl.setSceneValue(1,12);
			}
		}else if(newScene==13){
			if(currentScene==1){
				currentScenesControl.setSceneValue(0,previousScenesControl.getSceneValue(1));
				currentScenesControl.setSceneValue(1,13);
			}
		}
		currentScenesControl.sceneInit();
		wlUtil.disableBar(999);
	}
	void sceneStart(int newScene){
		currentScenesControl = scenes[newScene].GetComponent(typeof(IWLSceneControl)) as IWLSceneControl;
		
		currentScenesControl.sceneStart();
	}
}
