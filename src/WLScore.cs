/*
 * Keeps a float score and shows it as digit textures, one per scoreTrans entry.
 */
using UnityEngine;

public class WLScore : MonoBehaviour 
{
	public float score;

	public Transform[] scoreTrans;
	public Texture2D[] numImage;

	void Start() 
	{
		updateImageByScores();
	}
	
	void Update() 
	{

	}
	
	public void addScore(float num)
	{

		score += num;

		updateImageByScores();
	}
	
	public void setScore(float num)
	{

		score = num;

		updateImageByScores();
	}

	
	public float getScore()
	{
		return score;
	}

	public void updateImageByScores()
	{
		int i,num;

		// Digits run from least significant at index 0: score 345 with four slots shows 5,4,3,0,
		// and digits beyond the last slot are not shown.
		int scoreNum = (int)score;
		
		for(i = 0; i < scoreTrans.GetLength(0); i++)
		{
			num = scoreNum % 10;
			
			scoreNum /= 10;
			
			scoreTrans[i].renderer.material.mainTexture = numImage[num];
		}
	}
	


}
