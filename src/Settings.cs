/*
 * Runs the settings screen for turning BGM and SE on and off. Start reads both saved flags and
 * hides the highlight of the unselected choice. Each click handler acts only when its flag
 * actually changes: it saves the flag, swaps the two highlights and tells all four buttons to
 * refresh. BGM changes also start or stop the menu music.
 */
using UnityEngine;

public class Settings : MonoBehaviour {

	public GameObject m_BGM_ON;
	public GameObject m_BGM_OFF;
	public GameObject m_BGM_ON_ACTIVE;
	public GameObject m_BGM_OFF_ACTIVE;

	public GameObject m_SE_ON;
	public GameObject m_SE_OFF;
	public GameObject m_SE_ON_ACTIVE;
	public GameObject m_SE_OFF_ACTIVE;

	bool bgm = true;
	bool se = true;

	// Use this for initialization
	void Start () {
		bgm = SaveData.loadBGMFlag();
		se = SaveData.loadSEFlag();

		if(bgm){
			m_BGM_OFF_ACTIVE.SetActive(false);
		}else{
			m_BGM_ON_ACTIVE.SetActive(false);
		}

		if(se){
			m_SE_OFF_ACTIVE.SetActive(false);
		}else{
			m_SE_ON_ACTIVE.SetActive(false);
		}

		SingletonBGMBehaviour<BGMManager>.Instance.PlayBGM("menuBGM");

		SceneEffect.startEffect(null);

		
		print(GoogleAnalyticsKey.SETTING);

		
		SingletonMonoBehaviour<GoogleAnalyticsController>.Instance.TrackView(GoogleAnalyticsKey.SETTING);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void onClickBGMON(){
		// Does nothing when BGM is already on, so repeated taps neither restart the music nor save
		// the flag again.
		if(!bgm){
			bgm = true;
			SaveData.saveBGMFlag(bgm);
			m_BGM_OFF_ACTIVE.SetActive(false);
			m_BGM_ON_ACTIVE.SetActive(true);
			updateBtnSE();
			updateBGM();
		}
	}

	public void onClickBGMOFF(){
		if(bgm){
			bgm = false;
			SaveData.saveBGMFlag(bgm);
			m_BGM_OFF_ACTIVE.SetActive(true);
			m_BGM_ON_ACTIVE.SetActive(false);
			updateBtnSE();
			updateBGM();

			// BGMを止める
		}
	}

	public void onClickSEON(){
		if(!se){
			se = true;
			SaveData.saveSEFlag(se);
			m_SE_OFF_ACTIVE.SetActive(false);
			m_SE_ON_ACTIVE.SetActive(true);
			updateBtnSE();
		}
	}
	public void onClickSEOFF(){
		if(se){
			se = false;
			SaveData.saveSEFlag(se);
			m_SE_OFF_ACTIVE.SetActive(true);
			m_SE_ON_ACTIVE.SetActive(false);
			updateBtnSE();
		}
	}

	private void updateBtnSE(){
		// SendMessage calls updateBtnSE on every script of each button object; each target needs a
		// receiver, or Unity logs an error.
		m_BGM_ON.SendMessage("updateBtnSE");
		m_BGM_OFF.SendMessage("updateBtnSE");

		m_SE_ON.SendMessage("updateBtnSE");
		m_SE_OFF.SendMessage("updateBtnSE");
	}

	private void updateBGM(){
		// The manager refreshes its sound state before the music is started or stopped, so
		// playback follows the flag just saved.
		SingletonBGMBehaviour<BGMManager>.Instance.updateSound();

		if(bgm){
			SingletonBGMBehaviour<BGMManager>.Instance.PlayBGM("menuBGM");
		}else{
			SingletonBGMBehaviour<BGMManager>.Instance.StopBGM();
		}
	}

	public void gotoTop(){
		SceneEffect.endEffect("top");
	}
}
