/*
 * Stores one high score per slot in PlayerPrefs under "Score-" plus the slot number, so slot 2
 * uses "Score-2".
 */
using UnityEngine;

static class SaveData{
	private static string savePrefix="Score-";
	public static void setHighScore(int i,int score){
		PlayerPrefs.SetInt(savePrefix+i,score);
		PlayerPrefs.Save();
	}
	
	public static int getHighScore(int i){
		if(PlayerPrefs.HasKey(savePrefix+i)){
			return PlayerPrefs.GetInt(savePrefix+i);
		}else{
			// A slot that is missing is written as 0 before 0 is returned.
			PlayerPrefs.SetInt(savePrefix+i,0);
			PlayerPrefs.Save();
			return 0;
		}
	}
}
