/*
 * Fades the UIWidget alpha of the first SceneEffect in the scene, or of a new object when there is
 * none, then calls back. startEffect fades 1 to 0 and calls the given callback. endEffect fades 0
 * to 1 and then loads a scene, turning "replay" and "next" into stage names through TempData.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// シーン切り替え演出 開始時にフェードイン、終了時にフェードアウトしてシーンを読み込む
/// </summary>
public class SceneEffect : MonoBehaviour {

	public delegate void onStart();

	//フェードにかける秒数
	const float FADE_TIME = 0.3f;

	/// <summary>
	/// 開始演出 フェードインが終わったらcbを呼ぶ
	/// </summary>
	public static void startEffect(onStart cb){
		SceneEffect effect = getInstance();
		effect.StartCoroutine(effect.fade(1f, 0f, cb));
	}

	/// <summary>
	/// 終了演出 フェードアウトが終わったらシーンを読み込む
	/// "replay"は同じステージのやり直し、"next"はストーリーモードの次のステージ
	/// </summary>
	public static void endEffect(string name){
		SceneEffect effect = getInstance();
		effect.StartCoroutine(effect.fade(0f, 1f, () => loadScene(name)));
	}

	private static SceneEffect getInstance(){
		SceneEffect effect = (SceneEffect)FindObjectOfType(typeof(SceneEffect));
		if(effect == null){
			// A created instance has no UIWidget, so its fade only waits FADE_TIME before the
			// callback.
			effect = new GameObject("SceneEffect").AddComponent<SceneEffect>();
		}
		return effect;
	}

	private IEnumerator fade(float from, float to, onStart cb){
		UIWidget black = GetComponent<UIWidget>();
		// At 60 fps this runs about 18 frames, with alpha moving about 1/18 each frame.
		for(float time = 0; time < FADE_TIME; time += Time.deltaTime){
			if(black) black.alpha = Mathf.Lerp(from, to, time / FADE_TIME);
			yield return null;
		}
		// Set to the end value here because the loop stops before time reaches FADE_TIME.
		if(black) black.alpha = to;
		if(cb != null) cb();
	}

	private static void loadScene(string name){
		if(name == "replay"){
			// Sets the retry flag, which the stage controller reads at Start to take the retry
			// path.
			TempData.retryFlag = true;
			name = TempData.currentStage;
		}else if(name == "next"){
			// The count moves first. In a 5-stage story, reaching 5 loads the ending instead of
			// reading stageArray[5].
			TempData.stageCnt++;
			if(TempData.stageCnt >= SaveData.getStageNum(TempData.storyNo)){
				name = "game_story_ending";
			}else{
				TempData.retryFlag = false;
				TempData.stageNo = TempData.stageArray[TempData.stageCnt];
				TempData.currentStage = "stage" + TempData.storyNo + "_" + TempData.stageNo;
				name = TempData.currentStage;
			}
		}
		Application.LoadLevel(name);
	}
}
