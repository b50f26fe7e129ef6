/*
 * Runs a timed enemy-wave mini-game. sceneInit resets hearts, score and counters, and sceneStart
 * sets state 0. From then on, each Update adds time and score while wlUtil reports the working cos
 * ID as enabled, and it spawns the next of ten enemy patterns whenever the timer passes a
 * shrinking limit. Enemies are cloned from the s3_enemy prefabs with a speed scaled by difficulty.
 * The scene finishes when hearts reach zero or the score passes 10000.
 */
using UnityEngine;

public class WLSceneGame1 : MonoBehaviour, IWLSceneControl {

    public WLUtil wlUtil;
    public Transform[] s3_enemy;
    public Transform s3_parent;
    

    public WLHeart _heart;
    public WLScore _score;


    private int sceneState;
    private float gameCount, scoreCount;
    private Transform liveNPC;
    private int workingCosID = 1;
    private int count, pattern;
    private int gameState;

    private float  _difficultFactor = 1.0f;
    private float _limitFactor = 8.0f;


	// Use this for initialization
	void Start () {
	    // A state of -1 keeps Update idle until sceneStart sets it to 0.
	    sceneState = -1;
    }
	
	// Update is called once per frame
	void Update () {

        if(sceneState == 0){
            // Time and spawning pause while the cos ID is disabled, but the end checks below still
            // run every frame.
            if (wlUtil.isCosIDEnabled(workingCosID))
			{
				gameCount += Time.deltaTime;
                // The score grows by 10 points per second of enabled play.
                wlUtil.addGameScore(Time.deltaTime*10);

				// The spawn interval shrinks by 0.1 s per wave: count 0 gives 6 s, count 20 gives
				// 4 s, and from count 40 onward it is clamped to 2 s.
				_limitFactor = 6.0f - count/10f;
				if(_limitFactor<2){
					_limitFactor = 2.0f;
				}


				if (gameCount > _limitFactor)
				{
					// pattern is taken before count is incremented, so the waves cycle through
					// patterns 0 to 9 in order.
					pattern = count % 10;
					count++;

					// Difficulty uses the incremented count: the first wave gets 1.1, and count 40
					// reaches the 5.0 cap. It multiplies the base speeds of about 0.035.
					_difficultFactor = 1+(count/10f);
					if(_difficultFactor>5.0f){
						_difficultFactor = 5.0f;
					}
					
                    if(pattern == 0){
                        createNPC(0,Vector3.zero,0.035f*_difficultFactor);
                        createNPC(3,new Vector3(0,-250,0),0.035f*_difficultFactor);
                    }else if(pattern == 1){
                        createNPC(1,Vector3.zero,0.035f*_difficultFactor);
                    }else if(pattern == 2){
                        createNPC(2,Vector3.zero,0.035f*_difficultFactor);
                        createNPC(2,new Vector3(-400,0,0),0.035f*_difficultFactor);
                    }else if(pattern == 3){

                        createNPC(3,new Vector3(0,200,0),0.035f*_difficultFactor);
                        createNPC(3,new Vector3(-300,200,0),0.035f*_difficultFactor);
                        createNPC(1,new Vector3(-100,0,0),0.035f*_difficultFactor);
                        
                    }else if(pattern == 4){
                        createNPC(1,Vector3.zero,0.035f*_difficultFactor);
                        createNPC(2,new Vector3(-400,0,0),0.035f*_difficultFactor);
                    }else if(pattern == 5){
                        createNPC(3,new Vector3(0,300,0),0.03f*_difficultFactor);
                        createNPC(3,new Vector3(0,0,0),0.04f*_difficultFactor);
                        createNPC(3,new Vector3(0,-300,0),0.035f*_difficultFactor);
                        createNPC(1,new Vector3(-300,0,0),0.035f*_difficultFactor);
                    }else if(pattern == 6){
                        createNPC(0,Vector3.zero,0.035f*_difficultFactor);
                        createNPC(2,new Vector3(-600,0,0),0.035f*_difficultFactor);
                    }else if(pattern == 7){
                        createNPC(0,Vector3.zero,0.035f*_difficultFactor);
                        createNPC(2,new Vector3(-600,0,0),0.035f*_difficultFactor);
                        createNPC(1,new Vector3(-800,0,0),0.035f*_difficultFactor);
                    }else if(pattern == 8){
                        createNPC(0,new Vector3(-200,0,0),0.035f*_difficultFactor);
                        createNPC(0,new Vector3(-400,-200,0),0.035f*_difficultFactor);
                        createNPC(3,new Vector3(-500,-300,0),0.035f*_difficultFactor);
                    }else if(pattern == 9){
                        createNPC(0,Vector3.zero,0.035f*_difficultFactor);
                        createNPC(2,new Vector3(-600,0,0),0.035f*_difficultFactor);
                        createNPC(1,new Vector3(-800,0,0),0.035f*_difficultFactor);
                    }
                    // The timer resets only after a wave spawns, so any time beyond the limit is
                    // dropped.
                    gameCount = 0;
                }

            }
            
            // Either end condition sets state 1, which stops this block until sceneStart sets 0
            // again. A score above 10000 is written back as 9999.
            if(wlUtil.getGameHearts() == 0){
                sceneState = 1;
			}
            
            if(wlUtil.getGameScore()>10000){
                sceneState = 1;
                wlUtil.setGameScore(9999);
            }

        }
	}

    /// <summary>
    /// Clones the prefab at its own position, shifts it by posOffset, and parents it under
    /// s3_parent. It then starts the clone moving with the given speed and the current cos ID.
    /// index must lie within s3_enemy.
    /// </summary>
    private void createNPC(int index, Vector3 posOffset, float speed){
        liveNPC = (Transform)Instantiate(s3_enemy[index],s3_enemy[index].position,s3_enemy[index].rotation);
		liveNPC.position += posOffset;
		liveNPC.parent = s3_parent;
		WLNpcControl npcControl = (WLNpcControl)liveNPC.GetComponent("WLNpcControl");
		npcControl.speedFactor = speed;
        npcControl.usedCosID = workingCosID;
		npcControl.moveStart();
    }


    public void sceneInit(){

        wlUtil.setGameScript(_heart, _score);
        wlUtil.setGameHearts(3);
        wlUtil.setGameScore(0);

        // A starting gameCount of 10 exceeds any limit (at most 6), so the first wave spawns on
        // the first enabled frame.
        gameCount = 10.0f;
        count = pattern = 0;
    }

    public void sceneStart(){
        sceneState = 0;

    }

    public bool isSceneFinish(){
        return sceneState == 1;
    }

    /// <summary>
    /// Index 0 sets the cos ID that gates play and tags spawned enemies. Any other index sets
    /// gameState, which this class only stores and returns.
    /// </summary>
    public void setSceneValue(int index, int val){
        if(index == 0){
            workingCosID = val;
        }else{
            gameState = val;
        }
    }

    /// <summary>
    /// Index 2 returns the score truncated to an int, and any unknown index returns 0.
    /// </summary>
    public int getSceneValue(int index){
        if(index == 0){

            return workingCosID;
        }else if(index == 1){
            return gameState;
        }else if(index == 2){
            return (int)wlUtil.getGameScore();
        }

        return 0;
    }
}
