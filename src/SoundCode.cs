/*
 * Adds two audio sources on Awake, one for background music and one for effects, and plays
 * numbered clips through them. Each play loads "Sounds/bgmN" or "Sounds/seN" again. Volume is kept
 * on each source, so music and effects can be muted apart. Awake has to run before any static
 * call, because every method here uses the two sources.
 */
using UnityEngine;

/// <summary>
/// サウンドファイル
/// </summary>
[System.Serializable]
public class SoundCode : MonoBehaviour {


	//----------
	// オーディオソース
	//----------
	[System.NonSerialized] public static AudioSource audioSourceBGM;
	[System.NonSerialized] public static AudioSource audioSourceSE;


	//----------
	// 初期化
	//----------
	public virtual void  Awake (){
		// Both sources sit on the same object. Keeping them as separate fields is what lets
		// setBGMVolume and setSEVolume act independently.
		audioSourceBGM = gameObject.AddComponent<AudioSource>();
		audioSourceSE = gameObject.AddComponent<AudioSource>();
	}


	//----------
	// BGM
	//----------
	public static void  playBGM (int no, bool loop){
		audioSourceBGM.clip = (AudioClip)Resources.Load("Sounds/bgm" + no, typeof(AudioClip));
		audioSourceBGM.loop = loop;
		audioSourceBGM.Play();
	}

	public static bool  checkBGM (){
		return audioSourceBGM.isPlaying;
	}

	public static void  setBGMVolume (float volume){
		audioSourceBGM.volume = volume;
	}


	//----------
	// SE（overlap: 鳴っているSEに重ねる）
	//----------
	public static void  playSE (int no, bool overlap){
		AudioClip clip = (AudioClip)Resources.Load("Sounds/se" + no, typeof(AudioClip));

		// PlayOneShot leaves the source's clip in place and stacks the new sound. The other branch
		// swaps the clip and restarts, cutting off an effect that is still sounding.
		if(overlap){
			audioSourceSE.PlayOneShot(clip);
		}else{
			audioSourceSE.clip = clip;
			audioSourceSE.Play();
		}
	}

	public static void  setSEVolume (float volume){
		audioSourceSE.volume = volume;
	}
}
