/*
 * Runs a minigame in which two persistent enemies speed up every three seconds while two food
 * slots are refilled as soon as either empties. Start caches the enemies' BitMoveRepeat
 * components, and sceneInit writes starting speeds into them, so Start must run before sceneInit.
 * sceneStart starts the enemies and sets the running state. On each running frame with the cos ID
 * enabled, Update raises the speeds on its tick and calls checkFood. The scene finishes when
 * hearts reach zero or the score passes 10000.
 */
using UnityEngine;

public class WLSceneGame3 : MonoBehaviour, IWLSceneControl
{
    public WLUtil wlUtil;
    public Transform[] _food;
    public Transform[] _enemy;
    public Transform _parent;
    public WLHeart _heart ;
    public WLScore _score ;
    private int sceneState = -1;
    private int workingCosID = 2;
    private float gameCount = 0;
    /// <summary>
    /// Two food slots; a slot counts as empty when its object is null or destroyed, which Unity's
    /// null comparison treats as null.
    /// </summary>
    private Transform[] liveNPC = new Transform[2] ;
    private BitMoveRepeat enemyScript1, enemyScript2 ;
    /// <summary>
    /// foodPatternCount picks the spawn area for each new food and keeps climbing across refills
    /// within a run.
    /// </summary>
    private int count = 0, pattern = 0, foodPatternCount = 0;
    private int gameState = 0 ;

    // Use this for initialization
    void Start () 
    {
    	sceneState = -1 ;
        enemyScript1 = (BitMoveRepeat)_enemy[0].gameObject.GetComponent("BitMoveRepeat");
        enemyScript2 = (BitMoveRepeat)_enemy[1].gameObject.GetComponent("BitMoveRepeat");
    }

    // Update is called once per frame
    void Update () 
    {
        if( sceneState == 0 ) {
            if( wlUtil.isCosIDEnabled( workingCosID ) ) {
                gameCount += Time.deltaTime ;
                if( gameCount > 3 ) {
                    pattern = count ;
                    count++ ;
                    // Each 3-second tick multiplies both speeds by 1.04, e.g. 0.6 becomes 0.624,
                    // up to caps of 3.3 and 2.5.
                    enemyScript1.speedFactor = enemyScript1.speedFactor * 1.04f ;
                    enemyScript2.speedFactor = enemyScript2.speedFactor * 1.04f ;
                    if( enemyScript1.speedFactor > 3.3f ) {
                        enemyScript1.speedFactor = 3.3f ;
                    }
                    if( enemyScript2.speedFactor > 2.5f ) {
                        enemyScript2.speedFactor = 2.5f ;
                    }
                    gameCount = 0 ;
                }
                // Runs every enabled frame, not only on ticks, so an emptied slot is refilled at
                // once.
                checkFood() ;
            }
            // game over
			if( wlUtil.getGameHearts() == 0 ) {
				// Restrict mode 0 is set only on this path; the score path below just ends the run
				// and caps the score at 9999.
				sceneState = 1 ;
				wlUtil.setRestrictMode( 0 ) ;
			}
			if( wlUtil.getGameScore() > 10000f ) {
				sceneState = 1 ;
				wlUtil.setGameScore( 9999f ) ;
			}
        }
    }
    
    void checkFood()
    {
        int i, j ;
        Vector3 pos = Vector3.zero ;
    
        for( i = 0 ; i < liveNPC.GetLength(0) ; i++ ) {
            if( liveNPC[i] == null ) {
                // Picks one of the first three food prefabs at random, since the int Range upper
                // bound is exclusive. It places the food in one of five areas chosen in turn by
                // foodPatternCount%5. Because the counter is raised first, the first refill after
                // sceneStart uses area 1 at x 850. Every area adds a random y offset between -320
                // and 0.
                foodPatternCount++ ;
                j = foodPatternCount%5 ;
                int index = Random.Range( 0, 3 ) ;
                liveNPC[i] = Instantiate(_food[index], _food[index].position, _food[index].rotation) as Transform;
                if( j == 0 ) {
                    pos = new Vector3( Random.Range( 150f, 400f ), Random.Range( -320f, 0f ), 0 ) ;
                }
                else if( j == 1 ) {
                    pos = new Vector3( 850, Random.Range( -320f, 0f ), 0 ) ;
                }
                else if( j == 2 ) {
                    pos = new Vector3( 450, Random.Range( -320f, 0f ), 0 ) ;
                }
                else if( j == 3 ) {
                    pos = new Vector3( Random.Range( 900f, 1050f ), Random.Range( -320f, 0f ), 0 ) ;
                }
                else if( j == 4 ) {
                    pos = new Vector3( Random.Range( 500f, 800f ), Random.Range( -320f, 0f ), 0 ) ;
                }
                liveNPC[i].position += pos ;
                liveNPC[i].parent = _parent;
                // Each food prefab must carry a WLNpcControl1 component; it is tagged with the cos
                // ID before moving.
                WLNpcControl1 npcScript = (WLNpcControl1)liveNPC[i].GetComponent("WLNpcControl1");
                npcScript.usedCosID = workingCosID ;
                npcScript.moveStart() ;
            }
        }
    }
    
    // common extend functions
    public void sceneInit()
    {
        wlUtil.setGameScript( _heart, _score ) ;
        wlUtil.setGameHearts( 3 ) ;
        wlUtil.setGameScore( 0 ) ;
        gameCount = 10 ;
    	count = pattern = 0 ;
        // Starting speeds for the two enemies, which Update then raises by 4 percent per tick.
        enemyScript1.speedFactor = 0.3f ;
        enemyScript2.speedFactor = 0.6f ;
    }
    public void sceneStart()
    {
        sceneState = 0 ;
        // Resetting the counter restarts the spawn-area cycle for each run; restrict mode 2 is
        // used for this scene.
        foodPatternCount = 0 ;
        wlUtil.setRestrictMode(2) ;
        for( int i = 0 ; i < _enemy.GetLength(0) ; i++ ) {
            // Each enemy must carry a WLNpcControl2 component; each is started and then tagged
            // with the cos ID.
            WLNpcControl2 npcControl = (WLNpcControl2)_enemy[i].GetComponent("WLNpcControl2");
            npcControl.moveStart();
            npcControl.usedCosID = workingCosID ;
        }
    }
    public bool isSceneFinish()
    {
        return ( sceneState == 1 ) ;
    }
    
    public void setSceneValue( int index, int val )
    {
        // Index 0 sets the cos ID; any other index sets gameState.
        if( index == 0 ) {
            workingCosID = val ;
        }
        else {
            gameState = val ;
        }
    }
    
    public int getSceneValue( int index )
    {
        if( index == 0 ) {
            return workingCosID ;
        }
        else if ( index == 1 ) {
            return gameState ;
        }
        else if ( index == 2 ) {
        	return ( int )wlUtil.getGameScore() ;
        }
        return 0 ;
    }
}
