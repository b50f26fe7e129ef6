/*
 * A stationary score pickup tied to one tracked marker. moveStart shrinks it to 1% of its scale
 * and enters a waiting state, and Update grows it back during the third second. After that it
 * checks for a hit about every 0.1 s. A hit adds scoreNum, starts the score flash and sends the
 * object flying upward; hearts at zero or the score cap make it shrink and spin away instead.
 */
using UnityEngine;

public class WLNpcControl1 : MonoBehaviour
{

	public WLUtil wlUtil;
	
	public int scoreNum = 100;

	/// <summary>
	/// Marker box in screen pixels; each moveStart call multiplies its current size by the screen
	/// factor, so a second call scales it again.
	/// </summary>
	Rect cosRect = new Rect(0,0,150,100);

	public Rect[]  collider;
	public int usedCosID;
	
	int state;	
		
	float countTimeFixCheck;

	void Start()
	{

		countTime = 0.0f;
	}

	
	Vector2 centerTemp;

	
	/// <summary>
	/// Re-centres cosRect on the marker and each collider on this object's screen point, stopping
	/// at the first overlap.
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
	/// False as soon as one rect lies entirely past the other on x or y; otherwise they overlap.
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
				countTimeFixCheck += Time.deltaTime;
				
				bool isCollide = false;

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

					// The score sound plays with no condition, and state 3 removes the object from
					// checking, so it scores only once.
					wlUtil.setScoreState(usedCosID);
					wlUtil.addGameScore(scoreNum);
					
					state = 3;

					BitRotate bit;
					bit = (BitRotate)transform.GetComponent("BitRotate");
					
					if(bit != null)
						Destroy(bit);

				}
			}
		}
		else if(state == 2)
		{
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
		else if(state == 99) 
		{
			// Example: at countTime 2.5 the scale is half of baseLocalScale. Before 2 s it stays
			// at the 1% set by moveStart, and after 3 s it snaps to full size and starts checking.
			countTime += Time.deltaTime;

			if(countTime > 2.0f)
			{

				transform.localScale = baseLocalScale * (countTime - 2.0f);

				if(countTime > 3.0f)
				{
					transform.localScale = baseLocalScale;
					state = 1;
				}
			}
		}
	}

	float countTime;
	Vector3 baseLocalScale;

	public void moveStart()
	{
		state = 99;
		// Captured before shrinking, because state 99 rebuilds the scale from it.
		baseLocalScale = transform.localScale;
		
		transform.localScale = baseLocalScale * 0.01f;
		
		countTime = 0.0f;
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
