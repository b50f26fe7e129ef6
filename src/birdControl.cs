/*
 * Runs a three-stage marker game: when tracked marker 3 from worldLifeTracker comes near a stage
 * target, stateTransition enters state 99, where the current stage slides out and the next slides
 * in, and statePostTransition then makes the next stage current. Stages cycle 0, 1, 2, 0, and
 * stage 2 ends once every rotating object has been touched. Visibility is switched through child
 * renderers.
 */
using UnityEngine;

public class birdControl : MonoBehaviour {

	public worldLifeTracker tracker;
	public Transform[] stages;
	/// <summary>
	/// Values 0, 1 and 2 index into stages; 99 means a slide between stages is in progress and
	/// marker input is ignored.
	/// </summary>
	int stageState;
	public Transform bg;

	public Transform s0_camara;
	public Transform s1_obj;
	public Transform[] s2_rotateObj;
	/// <summary>
	/// One entry per rotating object: 1 while it is still active and spinning, 0 once it has been
	/// touched and hidden.
	/// </summary>
	int[] s2_objState;

	float waitTime;

	int _curState;
	int _nextState;

	int workingCosID = 3;
	
	// Use this for initialization
	void Start () {
		if( Screen.width ==2048)
		{
			bg.localScale = new Vector3(24,0, 18);
		}
		enableRenderingChilds(stages[0], true);
		enableRenderingChilds(stages[1], false);
		enableRenderingChilds(stages[2], false);
		stageState = 0;


		s2_objState = new int[s2_rotateObj.GetLength(0)];

		for(int i = 0; i < s2_objState.GetLength(0); i++)
		{
			s2_objState[i] = 1;
		}
	}

	Vector3 _curStartPos = new Vector3(0, 0, 0);
	Vector3 _curTargetPos = new Vector3(150, 0, 0);
	Vector3 _nextStartPos = new Vector3(-150, 0, 0);
	Vector3 _nextTargetPos = new Vector3(0, 0, 0);
	// Update is called once per frame
	void Update () {
		if(stageState == 0)
		{
			if( tracker.isCosIDEnabled(workingCosID) ){
				Vector3 markerPos = tracker.getCosIDPos(workingCosID);

				float distance = Vector3.Distance(markerPos, s0_camara.position);
				

				if(distance < 40){
					stateTransition(1);
				}
			}
		}

		else if(stageState == 1)
		{

			if( tracker.isCosIDEnabled(workingCosID) ){
				Vector3 markerPos = tracker.getCosIDPos(workingCosID);

				float distance = Vector3.Distance(markerPos, s1_obj.position);
				if(distance < 40){
					stateTransition(2);
				}
			}
		}
		else if(stageState == 2)
		{
			if( tracker.isCosIDEnabled(workingCosID) ){
				Vector3 markerPos = tracker.getCosIDPos(workingCosID);
				// Stays true only if no object was active when the loop began, so an object hidden
				// on this frame delays the return to stage 0 by one frame.
				bool endFlag = true;

				for(int i = 0; i < s2_rotateObj.GetLength(0); i++)
				{
					if(s2_objState[i] == 1 )
					{
						endFlag = false;
						float distance = Vector3.Distance(markerPos, s2_rotateObj[i].position);
						if(distance < 25)
						{
							enableRenderingChilds(s2_rotateObj[i], false);
							s2_objState[i] = 0;
						}
					}

				}
				if( endFlag == true){
					stateTransition(0);

				}
			}


		}
		else if(stageState == 99)
		{
			waitTime += Time.deltaTime;
			// Lerp by deltaTime closes a fixed fraction of the remaining gap each frame, so the
			// slide slows near the target and needs the 0.5 cutoff to finish.
			if(waitTime > 1)
			{
				stages[_curState].position = Vector3.Lerp(stages[_curState].position, _curTargetPos, Time.deltaTime * 1);


				stages[_nextState].position = Vector3.Lerp(stages[_nextState].position, _nextTargetPos, Time.deltaTime * 1);
				if(Vector3.Distance(stages[_nextState].position, _nextTargetPos) < 0.5)
				{
					statePostTransition();
				}

			}

		}

		for(int i = 0; i < s2_rotateObj.GetLength(0); i++)
		{
			if(s2_objState[i] == 1 )
			{
				s2_rotateObj[i].RotateAround(Vector3.up, Time.deltaTime/2);
			}
		}






	}

	void stateTransition(int nextState)
	{
		_curState = stageState;
		_nextState = nextState;

		stages[_nextState].position = _nextStartPos;
		enableRenderingChilds(stages[_nextState], true);

		// Re-arms every stage-2 object on each entry, since the previous round left them all at 0.
		if(nextState == 2)
		{
			for(int i = 0; i < s2_objState.GetLength(0); i++)
			{
				s2_objState[i] = 1;
			}
		}

		stageState = 99;
		waitTime = 0;
	}

	void statePostTransition()
	{
		enableRenderingChilds(stages[_curState], false);
		stages[_curState].position = _curStartPos;

		stages[_nextState].position = _nextTargetPos;


		stageState = _nextState;
	}

	void enableRenderingChilds(Transform obj, bool enable)
	{
		foreach(Renderer component in obj.GetComponentsInChildren<Renderer>() ) 
		{
			component.enabled = enable;
		}
	}


}
