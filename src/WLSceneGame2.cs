/*
 * Runs a timed wave-spawning minigame. Once sceneStart sets the state to running, Update counts
 * time while the working cos ID is enabled. Each time the interval elapses, it spawns one of ten
 * fixed layouts of food and enemy prefabs through createFood and createEnemy. As the wave counter
 * rises, the interval shrinks and a shared difficulty multiplier grows, and that multiplier scales
 * every spawned object's speed. sceneInit resets hearts, score and counters and is meant to run
 * before sceneStart. The scene reports finished once hearts reach zero or the score passes 10000.
 */
using UnityEngine;

public class WLSceneGame2 : MonoBehaviour, IWLSceneControl
{
    public WLUtil wlUtil;
    public Transform[] _enemy;
    public Transform[] _food;
    public Transform _parent;
    public WLHeart _heart ;
    public WLScore _score ;
    
    /// <summary>
    /// -1 is idle, 0 is running and 1 is finished; Update does nothing unless the state is 0.
    /// </summary>
    private int sceneState = -1;
    /// <summary>
    /// Passed to each spawned NPC, and read or replaced through scene value index 0.
    /// </summary>
    private int workingCosID = 2;
    /// <summary>
    /// Seconds since the last wave; sceneInit sets it to 10 so the first wave spawns on the first
    /// enabled frame, since 10 exceeds the 7-second interval.
    /// </summary>
    private float gameCount = 0;

    /// <summary>
    /// Holds only the most recently spawned object; each create call overwrites it.
    /// </summary>
    private Transform liveNPC;
    /// <summary>
    /// count is the number of waves spawned so far; pattern picks the layout for the current wave.
    /// </summary>
    private int count = 0, pattern = 0;
	private int gameState = 0 ;
	
	/// <summary>
	/// Multiplies every spawn speed and changes only once every ten waves.
	/// </summary>
	private float _difficultFactor = 1.0f ;
	/// <summary>
	/// Seconds between waves, recomputed each frame before it is compared.
	/// </summary>
	private float _limitFactor = 8f ;
	
    // Use this for initialization
    void Start () 
    {
    	sceneState = -1 ;
    }

    // Update is called once per frame
    void Update () 
    {
        if( sceneState == 0 ) {
            if( wlUtil.isCosIDEnabled( workingCosID ) ) {
                gameCount += Time.deltaTime ;
                // Integer division steps the interval down: 7 s for waves 0 to 9, 6 s for 10 to
                // 19, then 5 s from wave 20 on, because of the clamp below (count 30 gives 4,
                // raised to 5).
                _limitFactor = 7 - count/10 ;
                if( _limitFactor < 5 ) {
                	_limitFactor = 5 ;
                }
                if( gameCount > _limitFactor ) {
                    // pattern is taken before the increment, so layouts run 0 through 9 and then
                    // repeat.
                    pattern = (count%10) ;
                    count++ ;
                    // After every tenth wave the multiplier becomes 1 + count/20, e.g. count 10
                    // gives 1.5 and count 20 gives 2.0; the float literal avoids integer division.
                    if( (count%10) == 0 ) {
                   		_difficultFactor = 1 + count/20f ;
                    }
                    Debug.Log( "_difficultFactor = " + _difficultFactor ) ;
                    // Each branch spawns a fixed layout; offsets are added to the prefab's own
                    // position and each speed argument is later scaled by _difficultFactor.
                    if( pattern == 0 ) {
                    	createFood( 2, new Vector3( 200, 0, 0 ), 0.1f ) ;
                    	createFood( 5, new Vector3( 600, 200, 0 ), 0.1f ) ;
                    	createFood( 1, new Vector3( 200, 400, 0 ), 0.1f ) ;
                    	createFood( 0, new Vector3( 600, 600, 0 ), 0.1f ) ;
                    	createFood( 3, new Vector3( 400, 800, 0 ), 0.1f ) ;
                    	createFood( 0, new Vector3( 400, 1000, 0 ), 0.1f ) ;
                    	createEnemy( 0, new Vector3( 400, 500, 0 ), 0.05f ) ;
                    }
                    else if ( pattern == 1 ) {
                    	createEnemy( 0, new Vector3( 200, 0, 0 ), 0.05f ) ;
                    	createFood( 1, new Vector3( 400, 0, 0 ), 0.1f ) ;
                    	createEnemy( 1, new Vector3( 600, 0, 0 ), 0.05f ) ;
                    }
                    else if ( pattern == 2 ) {
                    	createFood( 0, Vector3.zero, 0.05f ) ;
                    	createFood( 1, new Vector3( 200, 0, 0 ), 0.1f ) ;
                    	createFood( 2, new Vector3( 400, 0, 0 ), 0.05f ) ;
                    	createFood( 3, new Vector3( 600, 0, 0 ), 0.1f ) ;
                    	createFood( 4, new Vector3( 800, 0, 0 ), 0.05f ) ;
                    	createEnemy( 0, new Vector3( 200, 300, 0 ), 0.5f ) ;
                    	createEnemy( 1, new Vector3( 600, 300, 0 ), 0.5f ) ;
                    }
                    else if ( pattern == 3 ) {
                    	createFood( 0, new Vector3( 0, 0, 0 ), 0.15f ) ;
                    	createEnemy( 1, new Vector3( 0, 200, 0 ), 0.15f ) ;
                    	createFood( 2, new Vector3( 200, 200, 0 ), 0.15f ) ;
                    	createEnemy( 1, new Vector3( 200, 400, 0 ), 0.15f ) ;
                    	createFood( 3, new Vector3( 400, 400, 0 ), 0.15f ) ;
                    	createEnemy( 1, new Vector3( 400, 600, 0 ), 0.15f ) ;
                    	createFood( 2, new Vector3( 600, 600, 0 ), 0.15f ) ;
                    	createEnemy( 0, new Vector3( 600, 800, 0 ), 0.15f ) ;
                    	createFood( 4, new Vector3( 800, 800, 0 ), 0.15f ) ;
                    }
                    else if ( pattern == 4 ) {
                    	createEnemy( 0, new Vector3( 0, 0, 0 ), 0.05f ) ;
                    	createEnemy( 1, new Vector3( 800, 0, 0 ), 0.05f ) ;
                    	createEnemy( 0, new Vector3( 200, 200, 0 ), 0.05f ) ;
                    	createEnemy( 1, new Vector3( 600, 200, 0 ), 0.05f ) ;
                    	createFood( 0, new Vector3( 400, 400, 0 ), 0.05f ) ;
                    	createFood( 1, new Vector3( 400, 600, 0 ), 0.05f ) ;
                    }
                	else if ( pattern == 5 ) {
                		createFood( 0, new Vector3( 0, 0, 0 ), 0.1f ) ;
                		createFood( 1, new Vector3( 800, 200, 0 ), 0.1f ) ;
                		createFood( 2, new Vector3( 400, 400, 0 ), 0.1f ) ;
                		createFood( 3, new Vector3( 200, 600, 0 ), 0.1f ) ;
                		createFood( 4, new Vector3( 600, 800, 0 ), 0.1f ) ;
                		createFood( 5, new Vector3( 0, 1000, 0 ), 0.1f ) ;
                	}
                	else if ( pattern == 6 ) {
                		createEnemy( 0, new Vector3( 0, 0, 0 ), 0.02f ) ;
                		createEnemy( 0, new Vector3( 200, 0, 0 ), 0.04f ) ;
                		createEnemy( 0, new Vector3( 400, 0, 0 ), 0.07f ) ;
                		createEnemy( 0, new Vector3( 600, 0, 0 ), 0.10f ) ;
                		createEnemy( 0, new Vector3( 800, 0, 0 ), 0.13f ) ;
                	}
                	else if ( pattern == 7 ) {
                		createFood( 0, new Vector3( 800, 0, 0 ), 0.02f ) ;
                		createFood( 0, new Vector3( 600, 0, 0 ), 0.04f ) ;
                		createFood( 0, new Vector3( 400, 0, 0 ), 0.07f ) ;
                		createFood( 0, new Vector3( 200, 0, 0 ), 0.10f ) ;
                		createFood( 0, new Vector3( 0, 0, 0 ), 0.13f ) ;
                	}
                	else if ( pattern == 8 ) {
                		createEnemy( 0, new Vector3( 200, 0, 0 ), 0.3f ) ;
                		createEnemy( 1, new Vector3( 600, 0, 0 ), 0.3f ) ;
                		createEnemy( 0, new Vector3( 0, 600, 0 ), 0.3f ) ;
                		createEnemy( 1, new Vector3( 400, 600, 0 ), 0.3f ) ;
                		createEnemy( 0, new Vector3( 800, 600, 0 ), 0.3f ) ;
                		createEnemy( 0, new Vector3( 200, 1200, 0 ), 0.3f ) ;
                		createEnemy( 1, new Vector3( 600, 1200, 0 ), 0.3f ) ;
                	}
                	else if ( pattern == 9 ) {
                		createEnemy( 0, new Vector3( 800, 0, 0 ), 0.02f ) ;
                		createEnemy( 0, new Vector3( 600, 0, 0 ), 0.04f ) ;
                		createEnemy( 0, new Vector3( 400, 0, 0 ), 0.07f ) ;
                		createEnemy( 0, new Vector3( 200, 0, 0 ), 0.10f ) ;
                		createEnemy( 0, new Vector3( 0, 0, 0 ), 0.13f ) ;
                	}
                    // Reset only after a wave fires, so any time past the interval is dropped
                    // rather than carried over.
                    gameCount = 0 ;
                }
            }
            // game over
			if( wlUtil.getGameHearts() == 0 ) {
				sceneState = 1 ;
				wlUtil.setRestrictMode( 0 ) ;
			}
			// Crossing 10000 ends the run and caps the stored score at 9999.
			if( wlUtil.getGameScore() > 10000f ) {
				sceneState = 1 ;
				wlUtil.setGameScore( 9999f ) ;
				wlUtil.setRestrictMode( 0 ) ;
			}
        }
    }

    /// <summary>
    /// Clones the enemy prefab at index, which must be within _enemy, at its own position plus
    /// posOffset and parents it under _parent. It then starts the clone at speed times the current
    /// multiplier, e.g. 0.05 at multiplier 1.5 gives 0.075. The prefab must carry a WLNpcControl
    /// component.
    /// </summary>
    void createEnemy( int index, Vector3 posOffset, float speed )
    {
        liveNPC = Instantiate(_enemy[index], _enemy[index].position, _enemy[index].rotation) as Transform;
        liveNPC.position += posOffset ;
        liveNPC.parent = this._parent;
        WLNpcControl npcControl = (WLNpcControl)liveNPC.GetComponent("WLNpcControl");
        npcControl.speedFactor = speed * _difficultFactor ;
        npcControl.usedCosID = workingCosID ;
        npcControl.moveStart();
    }
    /// <summary>
    /// Same steps as createEnemy but clones from _food, so index must be within that array.
    /// </summary>
    void createFood( int index, Vector3 posOffset, float speed )
    {
        liveNPC = Instantiate(_food[index], _food[index].position, _food[index].rotation) as Transform;
        liveNPC.position += posOffset ;
        liveNPC.parent = this._parent;
        WLNpcControl npcControl = (WLNpcControl)liveNPC.GetComponent("WLNpcControl");
        npcControl.speedFactor = speed * _difficultFactor ;
        npcControl.usedCosID = workingCosID ;
        npcControl.moveStart();
    }
    
    // common extend functions
    public void sceneInit()
    {
        // Hands the heart and score displays to wlUtil, then resets to three hearts, zero score,
        // the wave counters and a multiplier of 1 for a fresh run.
        wlUtil.setGameScript( _heart, _score ) ;
        wlUtil.setGameHearts( 3 ) ;
        wlUtil.setGameScore( 0 ) ;
        gameCount = 10 ;
    	_difficultFactor = 1.0f ;
    	count = pattern = 0 ;
    }
    public void sceneStart()
    {
        // Switching to 0 lets Update begin spawning; restrict mode 1 is set for the duration of
        // the run.
        sceneState = 0 ;
        wlUtil.setRestrictMode(1) ;
    }
    public bool isSceneFinish()
    {
        return ( sceneState == 1 ) ;
    }
    
    public void setSceneValue( int index, int val )
    {
    	// Index 0 sets the cos ID; any other index, not just 1, sets gameState.
    	if( index == 0 ) {
            workingCosID = val ;
        }
        else {
            gameState = val ;
        }
    }
    
    public int getSceneValue( int index )
    {
    	// Index 2 returns the score truncated to an int; unknown indexes return 0.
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
