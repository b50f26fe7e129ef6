/*
 * A fixed hazard tied to one tracked marker. Once moveStart runs, Update checks about every 0.1 s
 * whether the marker's screen box overlaps this object. For type 0 it takes a heart if the tracker
 * accepts a new hurt. The object never moves, and hearts at zero or the score cap only stop the
 * checks.
 */
using UnityEngine;

public class WLNpcControl2 : MonoBehaviour
{
	
	public WLUtil wlUtil;
	
	public int scoreNum = 300;
	
	Rect cosRect = new Rect(0,0,150,100);

	public int type;
	
	public Rect[]  collider;
	public int usedCosID;
	int state = 1;

	void Start()
	{
		// Overrides the initial 1, so nothing is checked until moveStart.
		state = -1;
	}

	Vector2 centerTemp;

	
	bool detectCollision()
	{
		Vector3 screenPos = wlUtil.getStoryObjScreenPos(transform.position);
		Vector3 cosPos = wlUtil.getCosIDScreenPos(usedCosID);
		centerTemp.x = cosPos.x;
		centerTemp.y = cosPos.y;
		cosRect.center = centerTemp;
		
		centerTemp.x = screenPos.x;
		centerTemp.y = screenPos.y;


		
		int i;
		for(i = 0; i < collider.GetLength(0) ; i++)
		{
			collider[i].center = centerTemp;
			if(isRectCollide(cosRect, collider[i]))
			{
				return true;
			}
		}

		return false;
		
	}
	
	bool isRectCollide(Rect rect1,Rect rect2) {
		if (rect1.x >= rect2.x + rect2.width || rect2.x > rect1.x + rect1.width ||
		    rect1.y >= rect2.y + rect2.height || rect2.y > rect1.y + rect1.height) {
			return false;
		}
		return true;
	}
	
	float countTimeFixCheck;

	
	void Update()
	{
		bool isCollide = false;

		if(state == 1 )
		{
			if(wlUtil.isCosIDEnabled(usedCosID))
			{
				countTimeFixCheck += Time.deltaTime;
				
				isCollide = false;
				

				
				if(countTimeFixCheck > 0.1f)
				{
					if(wlUtil.getGameHearts() == 0)
					{
						state = 2;
					}
					if(wlUtil.getGameScore() >= 9998) //stop get score
					{
						state = 2;
					}

					isCollide = detectCollision();
					countTimeFixCheck = 0.0f;
				}
				
				if(isCollide)
				{
					if(type == 0 ) //hearts
					{
						// setHurtState refuses while an earlier hurt countdown is still running,
						// so steady contact costs one heart per accepted hurt rather than one per
						// check.
						if(wlUtil.setHurtState(usedCosID))
						{
							wlUtil.minusGameHeart();
						}
					}
					
				}
			}
		}
		else if(state == 2)
		{
		}
	}

	bool isModified;

	public void moveStart()
	{
		state = 1;
		countTimeFixCheck = 0.0f;

		// Makes the screen-factor scaling happen once, so repeated moveStart calls only restart
		// checking.
		if(!isModified)
		{
			cosRect.width = cosRect.width * wlUtil.getScreenFactor();
			cosRect.height = cosRect.height * wlUtil.getScreenFactor();
			
			for(int j = 0; j < collider.GetLength(0) ; j++)
			{
				collider[j].width = collider[j].width * wlUtil.getScreenFactor();
				collider[j].height = collider[j].height * wlUtil.getScreenFactor();
			}
			isModified = true;
		}
	}
}
