/*
 * Runs the result scene. After the fade-in it fills the UI, then moves from Ready to an idle Show
 * state and waits for buttons. Reset fades out and loads the play scene once the fade flag is set.
 * Other buttons report the score, toggle sound or buy attack upgrades with gold.
 */
using UnityEngine;

public class ResultSceneControl : MonoBehaviour {

	public GameObject fadeEffect;
	FadeEffectAni fadeAni;

	public GameObject[] effImage;
	ResultUiManager uiManager; 

	public enum State{ Ready, Show, NextScene };
	public State currentState;

	float stateTimer;


	void Start () {
		fadeAni = fadeEffect.GetComponent<FadeEffectAni> ();
		fadeAni.FadeIn ();

		uiManager = GetComponent<ResultUiManager> ();
		uiManager.InitResultUI ();

		// Because of &&, the interstitial is tried only when more than one play is counted, and
		// the count resets only if ShowInterstitial returns true.
		if ((GameDataManager.Instance.GetPlayCount () > 1) && (AdMobManager.Instance.ShowInterstitial())) {
			GameDataManager.Instance.ResetPlayCount ();
		}
	}

	// Update is called once per frame
	void Update () {
		UpdateState ();
	}

	void UpdateState(){
		stateTimer += Time.deltaTime;

		switch(currentState){
		case State.Ready:
			ReadyState ();
			break;
		case State.Show:
			ShowState ();
			break;
		case State.NextScene:
			NextSceneState ();
			break;
		}

	}

	public void ChangeState(State newState){
		if (currentState == newState)
			return;

		stateTimer = 0f;
		currentState = newState;
	}

	void ReadyState(){
		GotoShowState ();
	}

	void ShowState(){
		
	}


	void NextSceneState(){
		//씬 이동
		if (fadeAni.GetFadeOut()) {
			fadeAni.SetFadeOut (false);
			GotoNextScene ();
		}
	}


	public void GotoShowState(){
		ChangeState(State.Show);
		// InitResultUI already ran in Start, so entering Show fills the UI a second time.
		uiManager.InitResultUI ();
	}

	public void GotoNextSceneState(){
		ChangeState(State.NextScene);
		fadeAni.FadeOut ();
	}

	public void GotoNextScene(){
		//플레이 창으로 넘어간다
		SceneMove.Instance.GotoPlayScene();
	}

	public void OnClickReset(){
		SoundManager.Instance.SoundPlay (SoundManager.EffectSoundList.button);
		GotoNextSceneState ();
	}

	public void OnClickRanking(){
		SoundManager.Instance.SoundPlay (SoundManager.EffectSoundList.button);
		GameServiceManager.Instance.ReportScore ();
	}

	/// <summary>
	/// Flips the stored sound setting, then redraws the buttons from the new value.
	/// </summary>
	public void OnClickOption(){
		
		//음악 사운드 설정 버튼
		if (GameDataManager.Instance.GetRemoveSound ()) {
			GameDataManager.Instance.SetRemoveSound (false);
		} else {
			GameDataManager.Instance.SetRemoveSound (true);
		}

		uiManager.UpdateSoundButtonUi ();
		SoundManager.Instance.SoundPlay (SoundManager.EffectSoundList.button);
	}

	public void OnClickAtkUp(int idx){

		//구매가격을 받아온다
		int buyGold = GameDataManager.Instance.GetAtkUpPrice (idx);

		//골드가 충분하면 업그레이드
		if (GameDataManager.Instance.UseAbleGold (buyGold)) {
			// Nothing happens when gold is short; otherwise gold is spent before the level rises
			// by 1.
			SoundManager.Instance.SoundPlay (SoundManager.EffectSoundList.LevelUp);
			GameDataManager.Instance.UseGold (buyGold);
			GameDataManager.Instance.AddArcherAtk (idx, 1);
			uiManager.UpdateArcherDataUi ();
			// idx picks both the upgrade slot and the effect image, so effImage needs an entry for
			// each upgrade button.
			effImage[idx].GetComponent<EffViewAni> ().GotoStateEff ();
		}


	}


}
