/*
 * Plays short sound effects by clip name from a pool of AudioSource components added to this
 * object. Awake keeps one instance, adds an AudioListener when none is enabled and maps each clip
 * in SEList by name. PlaySE reuses an idle source or adds one up to MaxSE; unknown names and a
 * false SE_On are ignored, and updateSound rereads the flag from saved data.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// SE管理用
/// </summary>
public class SECollection : SingletonMonoBehaviour<SECollection> {
	//SEのリスト
	public List<AudioClip> SEList;
	//再生中のSE
	//AudioSourceを取得して、何れかがPlayしていなければ新しいSEを追加できるようにする
	List<AudioSource> seSources;
	//SE名に対してAudioClipをマッピングしておく辞書
	//keyはAudioClip.nameなので、要素追加時は重複を管理しておく
	Dictionary <string, AudioClip> seDict;
	//SEをONにするかどうか
	bool SE_On;
	//SEの音量（SoundOn/SoundOffで切り替え、新規のSourceにも反映する）
	float seVolume = 1;

	//SEの最大再生数
	public int MaxSE = 10;

	//Awakeでパッケージロード（登録されたSEのみ）
	public void Awake(){
		// Instance resolves through FindObjectOfType when unset; any other copy removes this
		// component and skips setup.
		if(this != SingletonMonoBehaviour<SECollection>.Instance){
			Destroy(this);
			return;
		}

		//AudioListenerが無い、もしくは全てfalseなら足す処理
		if (FindObjectsOfType(typeof(AudioListener)).All(o => !((AudioListener)o).enabled)) {
			// All() on an empty result is true, so a scene with no listener at all also gets one
			// here.
			gameObject.AddComponent<AudioListener>();
		}

		seSources = new List<AudioSource> ();
		seDict = new Dictionary <string, AudioClip>();
		//SEListからDictを作る
		System.Action<Dictionary<string, AudioClip>, AudioClip> addClipDict = (dict, c) => {
			// Keys are clip names, so when two clips share a name only the first in SEList is
			// kept.
			if(!dict.ContainsKey(c.name)) {
				dict.Add (c.name, c);
			}
		};
		SEList.ForEach(se => {
			addClipDict(seDict, se);
		});

		//設定の読み込み
		SE_On = SaveData.loadSEFlag ();
	}

	/// <summary>
	/// サウンド設定ON/OFF情報を更新
	/// </summary>
	public void updateSound(){
		SE_On = SaveData.loadSEFlag ();
	}

	//SE再生
	public void PlaySE(string seName){ 
		//SEをOFFにしていたら何もしない
		if (SE_On) {
			//登録されているSE名に問い合わせ
			if (seDict.ContainsKey (seName)) {
				//再生中でないSEが無ければ新規に作成する
				AudioSource src = seSources.FirstOrDefault (s => !s.isPlaying);
				// Every source is busy, so the pool grows unless it already holds MaxSE sources.
				if(src == null) {
					//一定数以上は作らない
					if(seSources.Count >= MaxSE) {
						// At the cap the request is dropped, not queued; with MaxSE 10, an
						// eleventh overlapping effect is not played.
						Debug.Log ("SE AudioSource is full");
						return;
					}
					src = gameObject.AddComponent <AudioSource>();
					// New sources take the current volume, so an earlier SoundOff also mutes them.
					src.volume = seVolume;
					//後はリストに登録
					seSources.Add (src);
				}
				//シーン間やオブジェクト間で使いまわすので都度Sourceにセットする形で
				src.clip = seDict [seName];
				src.Play ();
			}
		}
	}

	public void StopSE() {
		seSources.ForEach (s => {
			s.Stop ();
		});
	}

	public void SoundOn() {
		seVolume = 1;
		// Volume changes reach existing sources; SoundOff mutes without stopping playback, unlike
		// a false SE_On, which stops PlaySE from starting anything.
		seSources.ForEach (s => s.volume = seVolume);
	}

	public void SoundOff() {
		seVolume = 0;
		seSources.ForEach (s => s.volume = seVolume);
	}
}
