/*
 * Moves a story object from its start position toward start + moveDelta and tests it against one
 * tracked marker's box on screen. moveStart scales the boxes and starts the motion. Update then
 * lerps the object every frame and checks for a hit about every 0.1 s. A hit costs a heart (type
 * 0) or adds score and sends the object flying off (type 1), and the object shrinks away once
 * hearts or the score end the round.
 */
using UnityEngine;

public class WLNpcControl : MonoBehaviour
{

	public WLUtil wlUtil;


	public float speedFactor = 1.0f;
	public Vector3 moveDelta;
	public int scoreNum = 300;


	Rect cosRect = new Rect(0,0,150,100);
	
	Vector3 startPos;
	Vector3 endPos;
	
	
	public int type;
	
	public Rect[]  collider;
	public int usedCosID;
	
	
	int state;
	
		
	float countTime;
	float countTimeFixCheck;
	
	void Start()
	{
		startPos = transform.position;
		endPos = transform.position + moveDelta;
		countTime = 0.0f;
	}

	Vector2 centerTemp;


	/// <summary>
	/// Puts cosRect on the marker and each collider rect on this object's storyCam screen position,
	/// returning true at the first overlap; an empty collider array gives false.
	/// </summary>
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
	
	/// <summary>
	/// Rect x,y is the minimum corner. With (0,0,10,10) and (10,0,10,10) no test holds, so touching
	/// at rect1's right edge counts as a hit, but touching at its left edge does not.
	/// </summary>
	bool isRectCollide(Rect rect1,Rect rect2) {
	    if (rect1.x >= rect2.x + rect2.width || rect2.x > rect1.x + rect1.width ||
	        rect1.y >= rect2.y + rect2.height || rect2.y > rect1.y + rect1.height) {
	        return false;
	    }
	    return true;
	}
	
	void Update()
	{
		if(state == 1 )
		{

			if(wlUtil.isCosIDEnabled(usedCosID))
			{
				// With speedFactor 1 the object crosses in one second, with 2 in half a second;
				// Lerp clamps, so it waits at endPos until a later check destroys it.
				countTime += Time.deltaTime * speedFactor;
				countTimeFixCheck += Time.deltaTime;
				
				transform.position = Vector3.Lerp(startPos,endPos,countTime);

				bool isCollide = false;

				BitRotate bit;

				if(countTimeFixCheck > 0.1f)
				{
					if(wlUtil.getGameHearts() == 0)
					{
						state = 2;
					}
					// A hit found in this same check still runs below, so scoring can replace
					// state 2 with 3.
					if(wlUtil.getGameScore() >= 9998) //stop get score
					{
						state = 2;
					}

					if(countTime > 1.0f)
					{
						// Destroy takes effect after this frame, so the collision test below still
						// runs this tick.
						Destroy(gameObject);
					}
					if(transform.localPosition.x > 1000) 
					{
						Destroy(gameObject);
					}
					if(transform.localPosition.y < -1000) 
					{
						Destroy(gameObject);
					}
					
					isCollide = detectCollision();
					countTimeFixCheck = 0.0f;
				}
				
				if(isCollide)
				{
					if(type == 0 ) //hearts 
					{
						if(wlUtil.setHurtState(usedCosID))
						{
							wlUtil.minusGameHeart();
						}
					}
					else if(type == 1 ) //scores
					{
						wlUtil.setScoreState(usedCosID);
						wlUtil.addGameScore(scoreNum);

						state = 3;
						bit = (BitRotate)transform.GetComponent("BitRotate");

						if(bit != null)
							Destroy(bit);
					} 
				}
			}

		}
		else if(state == 2)
		{
			// Starting from scale 1, multiplying by 0.92 each frame drops x under 0.01 after 56
			// frames.
			transform.localScale = transform.localScale * 0.92f;
			
			transform.RotateAroundLocal(Vector3.forward , Time.deltaTime * 20);
			
			
			if(transform.localScale.x < 0.01f) 
			{
				Destroy(gameObject);
			}

		}
		else if(state == 3)
		{
			transform.RotateAroundLocal(Vector3.forward , Time.deltaTime * 30);
			transform.position = transform.position + new Vector3(0, 20f, 0);

			if (transform.localPosition.y > 1000) 
			{
				Destroy(gameObject);
			}
		}
	}

	public void moveStart()
	{
		state = 1;
		countTimeFixCheck = 0.0f;

		cosRect.width = cosRect.width * wlUtil.getScreenFactor();
		cosRect.height = cosRect.height * wlUtil.getScreenFactor();

		for(int j = 0; j < collider.GetLength(0) ; j++)
		{
			collider[j].width = collider[j].width * wlUtil.getScreenFactor();
			collider[j].height = collider[j].height * wlUtil.getScreenFactor();
		}
	}
}
