using UnityEngine;

public class storyControl : MonoBehaviour {
	
	public int movingSize;
	public Transform[] moveObjs;
	public worldLifeTracker tracker;
	public int[] state;
	int rotateFlag;
	float minX = -130;
	float maxX = -35;
	
	// 월드가 로드될때 한번 호출되는 함수
	void Start () {
		// Uses <= so state needs movingSize+1 entries; index 0 is unused because marker IDs start
		// at 1.
		for(int i = 0; i <= movingSize; i++)
		{
			state[i] = 0;
		}
	}
	
	// 월드가 화면에 표시될 때 2중 반복 횟수 FPS과 가까운 수치로 반복
	void Update () {

		for(int i = 1; i <= movingSize; i++)
		{
			// Lost markers slide left at 20 units per second until x passes -130, tracked ones
			// slide right until x reaches -35.
			setState(i, tracker.isCosIDEnabled(i)) ; // 마커가 추적되면 True 아니면 False 

			Vector3 objPos = moveObjs[i].position; // 가나다라 마커의 포지션 모두 받냄 
			
			if(state[i] == 0) // 마커가 인식되지 않을 때
			{
				if(objPos.x > minX) // 마커의 포지션 x 값이 minX(-130) 보다 크면
				{
					// objPos에 마커의 x값 + 시간 X * -20 시간에 따라서 프레임 상관없이 -20 
					objPos.x += Time.deltaTime * -20;
					// 마커의 위치에 현재 objPos에 있는 좌표를 할당 시킨다.
					moveObjs[i].position = objPos;

				}
			}
			else
			{
				if(objPos.x < maxX) 
				{
					objPos.x += Time.deltaTime * 20;
					moveObjs[i].position = objPos;
				}
			}

			// Only object 1's angle sets the sway direction, and every object follows that shared
			// flag.
			if(i == 1)
			{
				Vector3 angle = moveObjs[i].eulerAngles;
				// Between 15 and 100 degrees the sway turns back; above 100 and below 330 it turns
				// forward again.
				if(angle.y > 15f)
				{
					if(angle.y < 100f)
					{
						rotateFlag = 1;
					}
				}

				
				if(angle.y < 330f)
				{
					if(angle.y > 100f)
					{
						rotateFlag = 0;
					}
				}
			}
			
			if(rotateFlag == 0)
			{
				moveObjs[i].RotateAround(Vector3.up, Time.deltaTime/2);
				
			}
			if(rotateFlag == 1)
			{
				moveObjs[i].RotateAround(Vector3.up, -Time.deltaTime/2);
				
			}
		}
		

	}
	
	public void setState(int i, bool flag)
	{
		if(flag)
		{
			state[i] = 1;
		}
		else
		{
			state[i] = 0;
		}
	}
	
	public void setState(int i, int flag)
	{
		state[i] = flag;
	}
}
