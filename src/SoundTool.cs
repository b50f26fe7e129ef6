/*
 * Plays sounds through two shared AudioSources, one for background music and one for effects. Both
 * must be assigned before a Play call, because the Play methods do not check them for null.
 */
using UnityEngine;

public static class SoundTool {
	public static AudioSource sourceBGM;
	public static AudioSource sourceSE;
	
	private static float mGlobalVolume = 1.0f;

	static public float soundVolume
	{
		get { return mGlobalVolume; }
		set
		{
			if (mGlobalVolume != value)
			{
				mGlobalVolume = value;
			}
		}
	}

	
	public static AudioSource PlaySoundBGM (AudioClip clip, float volume, float pitch, bool loop) {
		// The requested volume is multiplied by soundVolume and then divided by 10, so volume 5
		// with soundVolume 1 gives 0.5.
		volume *= soundVolume;
		if (clip!=null && volume >= 0f){
			sourceBGM.pitch=pitch;
			if(loop){
				sourceBGM.loop=true;
			}else{
				sourceBGM.loop=false;
			}
			sourceBGM.clip=clip;
			sourceBGM.volume=volume/10f;
			sourceBGM.Play();
			return sourceBGM;
		}
		return null;
	}
	
	public static AudioSource PlaySoundSE (AudioClip clip, float volume, float pitch, bool loop) {
		volume *= soundVolume;
		// Effects need a scaled volume above 0.01, whereas music plays at any volume of 0 or more.
		// Either method returns null when nothing is played.
		if (clip!=null && volume > 0.01f){
			sourceSE.pitch=pitch;
			
			// Effects never loop, whatever loop is passed; each new effect replaces the clip on
			// the shared source.
			sourceSE.loop=false;

			sourceSE.clip=clip;
			sourceSE.volume=volume/10f;
			sourceSE.Play();
			return sourceSE;
		}
		return null;
	}
	
	/// <summary>
	/// Takes a percentage, so 50 sets the volume to 0.5.
	/// </summary>
	public static void setVolumeBGM(int volume){
		if(sourceBGM!=null){
			sourceBGM.volume=volume/100.0f;
		}
	}
	public static void setVolumeSE(int volume){
		if(sourceSE!=null){
			sourceSE.volume=volume/100.0f;
		}
	}
	/// <summary>
	/// Stops only the music source.
	/// </summary>
	public static void StopSound(){
		if(sourceBGM!=null){
			sourceBGM.Stop();
		}
	}

}
