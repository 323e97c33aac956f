/*
 * Keeps one looping AudioSource alive across scene loads and plays clips from BGMList by name,
 * only when the saved BGM flag is on. Awake creates the source only after the singleton check
 * passes, and PlayBGM and StopBGM use that source; updateSound rereads the flag after the setting
 * changes.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// BGM管理用（シーンをまたいで鳴らし続ける）
/// </summary>
public class BGMManager : SingletonBGMBehaviour<BGMManager> {
	//BGMのリスト
	public List<AudioClip> BGMList;
	//再生用のAudioSource
	AudioSource source;
	//再生中のBGM名
	string playingName = string.Empty;
	//BGMをONにするかどうか
	bool BGM_On;

	new void Awake(){
		if(!CheckInstance()){
			return;
		}
		DontDestroyOnLoad(gameObject);
		source = gameObject.AddComponent<AudioSource>();
		source.loop = true;
		BGM_On = SaveData.loadBGMFlag();
	}

	/// <summary>
	/// BGM再生 同じBGMが再生中ならそのまま、空の名前なら無音
	/// </summary>
	public void PlayBGM(string bgmName){
		// Returns early only when the same name is still audible, so a stopped track with the same
		// name starts again.
		if(bgmName == playingName && source.isPlaying){
			return;
		}
		playingName = bgmName;
		source.Stop();
		// A name with no matching clip leaves the source stopped, which is how an empty name means
		// silence.
		AudioClip clip = BGMList.Find(c => c.name == bgmName);
		if(BGM_On && clip != null){
			source.clip = clip;
			source.Play();
		}
	}

	public void StopBGM(){
		source.Stop();
	}

	/// <summary>
	/// サウンド設定ON/OFF情報を更新
	/// </summary>
	public void updateSound(){
		BGM_On = SaveData.loadBGMFlag();
	}
}
