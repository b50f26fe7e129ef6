/*
 * A scene controller that does nothing but finish. sceneStart sets state 0, and the next Update
 * moves it to 1, so isSceneFinish returns true. Values written to it are ignored, and every read
 * returns 0.
 */
using UnityEngine;

public class WLSceneEmpty : MonoBehaviour, IWLSceneControl {

    private int sceneState, count,pattern, cosID;



    // Use this for initialization
    void Start () {
        // A state of -1 keeps Update idle until sceneStart is called.
        sceneState = -1;
    }
	
	// Update is called once per frame
	void Update () {
	    if(sceneState == 0){
            sceneState = 1;
        }
	}

    public void sceneInit(){
        
    }

    public void sceneStart(){
        sceneState = 0;

    }

    public bool isSceneFinish(){
        return sceneState == 1;
    }

    public void setSceneValue(int index, int val){
        
    }

    public int getSceneValue(int index){
		return 0;
	}

}
