/*
 * Runs the play scene as a per-frame state machine. Ready moves straight to Play, and Play waits
 * for GameDataManager to report a game over. A timed bonus round then runs before Gameover, which
 * fades out and loads the result scene. Each handler reads stateTimer, which UpdateState advances
 * every frame and ChangeState zeroes. PlayUiManager does all drawing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlaySceneControl : MonoBehaviour {

	public GameObject fadeEffect;
	FadeEffectAni fadeAni;

	PlayUiManager uiManager; 

	public enum State{ Ready, Play, GetCard, Bonus, Gameover, NextScene };
	public State currentState;

	public enum BonusPlayState{ Ready, Play, Result, };
	public BonusPlayState bState;

	/// <summary>
	/// Seconds since the last state change; the bonus sub-states also zero it themselves, because
	/// bState changes do not go through ChangeState.
	/// </summary>
	float stateTimer;
	float getCardDelay = 2f;
	float resultDelay = 2f;
	float bonusDelay = 10f;



	void Start () {
		fadeAni = fadeEffect.GetComponent<FadeEffectAni> ();
		fadeAni.FadeIn ();

		uiManager = GetComponent<PlayUiManager> ();
		uiManager.InitPlayUI ();
	
		// Resets play data and targets Ready, whose handler calls GotoPlay on the first Update.
		ResetReady ();

		//배너광고 출력(배너 요청이 출력되어있지 않다면 요청)
		if (!GameDataManager.Instance.isLoadBanner) {
			// The flag is set together with the request, so once it is set, later Start calls skip
			// a new banner request.
			GameDataManager.Instance.isLoadBanner = true;
			AdMobManager.Instance.RequestBanner ();
		}
	}

	void Update () {

		//Android 뒤로가기 버튼
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			//게임 종료 팝업
			uiManager.ShowExitPopup ();
			// Returning here skips the state update for that frame.
			return;
		}


		UpdateState ();
	}

	void UpdateState(){
		stateTimer += Time.deltaTime;

		switch(currentState){
		case State.Ready:
			ReadyState ();
			break;
		case State.Play:
			PlayState ();
			break;
		case State.GetCard:
			GetCardState ();
			break;
		case State.Bonus:
			BonusState ();
			break;
		case State.Gameover:
			GameoverState ();
			break;
		case State.NextScene:
			NextSceneState ();
			break;
		}

	}

	public void ChangeState(State newState){
		// A same-state call is ignored and leaves stateTimer running.
		if (currentState == newState)
			return;

		stateTimer = 0f;
		currentState = newState;
	}

	void ReadyState(){
		GotoPlay ();
	}

	void PlayState(){
		
		//점수 업데이트
		if (GameDataManager.Instance.updateScore) {
			uiManager.UpdateScoreUI ();
			GameDataManager.Instance.updateScore = false;
		}

		//보너스 게임으로
		if (GameDataManager.Instance.stateGameOver > 0) {
			GotoBonus ();
		}
	}

	void GetCardState(){
		if(stateTimer > getCardDelay){
			GotoGameover ();
			return;
		}
	}


	void BonusState(){

		switch (bState) {
		// The bonus text stays up for resultDelay (2 s) before the attack phase starts; a timer of
		// 2.01 triggers it.
		case BonusPlayState.Ready:
			//보너스 시작!
			if (stateTimer > resultDelay) {
				uiManager.BounusAttack ();
				uiManager.ShowCoolImage ();
				uiManager.HiddenBonusText ();
				bState = BonusPlayState.Play;
				stateTimer = 0f;
			}
			break;
		case BonusPlayState.Play:
			
			// Passes elapsed and total time, such as 4 of 10 seconds, so the cool image tracks
			// progress through bonusDelay.
			uiManager.UpdateCoolImage (stateTimer, bonusDelay);

			//보너스 타임
			if (stateTimer > bonusDelay) {
				uiManager.BounusReady ();
				uiManager.HiddenCoolImage ();
				uiManager.ShowGameoverText ();
				bState = BonusPlayState.Result;
				stateTimer = 0f;
			} 
			//버튼 조작
			else if(Input.touchCount > 0){
				// Only the first touch is read, and only its Began phase acts, so one tap gives
				// one OnClickTapButton call.
				if (Input.touches [0].phase == TouchPhase.Began) {
					uiManager.OnClickTapButton ();
				}
				if (Input.touches [0].phase == TouchPhase.Canceled) {
				}
				if (Input.touches [0].phase == TouchPhase.Moved) {
				}
				if (Input.touches [0].phase == TouchPhase.Stationary) {
				}
				if (Input.touches [0].phase == TouchPhase.Ended) {
				}
			}
			break;
		case BonusPlayState.Result:
			
			if (stateTimer > resultDelay) {
				uiManager.HiddenGameoverText ();
				uiManager.HiddenBonusPanel ();
				GotoGameover ();
			}
			break;
		}

		//점수 업데이트
		if (GameDataManager.Instance.updateScore) {
			uiManager.UpdateScoreUI ();
			GameDataManager.Instance.updateScore = false;
		}
	}

	void GameoverState(){
		GotoNextSceneState();
	}

	/// <summary>
	/// Waits for the fade-out flag, then clears it before leaving so a later fade does not fire at
	/// once.
	/// </summary>
	void NextSceneState(){
		//씬 이동
		if (fadeAni.GetFadeOut()) {
			fadeAni.SetFadeOut (false);
			GotoNextScene ();
		}
	}

	public void GotoPlay(){
		//play 횟수 저장
		GameDataManager.Instance.AddplayCount();
		GameDataManager.Instance.SaveGame ();
		ChangeState(State.Play);
	}
	/// <summary>
	/// ShowBonusPanel must come first because it creates the panel whose BonusPlayManager
	/// ShowBonusText uses.
	/// </summary>
	public void GotoBonus(){
		//보너스 메뉴 띄우기
		uiManager.ShowBonusPanel();

		//보너스 문구 띄우기
		uiManager.ShowBonusText ();

		// Set before entering Bonus so every round starts at its Ready sub-state.
		bState = BonusPlayState.Ready;

		ChangeState(State.Bonus);
	}
	/// <summary>
	/// Records the best score and saves, then enters GetCard, which waits getCardDelay (2 s) before
	/// Gameover.
	/// </summary>
	public void GotoGetCard(){

		uiManager.isNewScore = GameDataManager.Instance.SetBestScore();
		GameDataManager.Instance.SaveGame();

		ChangeState(State.GetCard);
		uiManager.ShowGetCardAni ();
		SoundManager.Instance.SoundPlay (SoundManager.EffectSoundList.CardGet);
	}
	public void GotoGameover(){
		SoundManager.Instance.SoundPlay (SoundManager.EffectSoundList.CardUp);
		// Gold is granted before SaveGame so the 500 reward is stored with the best-score check.
		GameDataManager.Instance.AddGold (500);

		//최고점수 확인
		//신기록 여부 확인
		uiManager.isNewScore = GameDataManager.Instance.SetBestScore();
		GameDataManager.Instance.SaveGame();

		ChangeState(State.Gameover);
	}

	public void ResetReady(){
		SoundManager.Instance.SoundPlay (SoundManager.EffectSoundList.CardRest);
		GameDataManager.Instance.ResetPlayData ();
		uiManager.UpdateScoreUI ();
		ChangeState(State.Ready);
	}
	public void ChangeModeReady(){
		//모드 바꾸면서 플레이 생성
		SoundManager.Instance.SoundPlay (SoundManager.EffectSoundList.CardRest);
		GameDataManager.Instance.ResetPlayData();
		uiManager.UpdateScoreUI ();
		uiManager.UpdateModeUI ();
		GameDataManager.Instance.SaveGame ();
		ChangeState(State.Ready);
	}

	/// <summary>
	/// Cards are hidden and the fade started together; the scene changes only once NextSceneState
	/// sees the fade finish.
	/// </summary>
	public void GotoNextSceneState(){
		//모든카드를 애니메이션으로 리셋
		uiManager.HiddenAllCard();
		ChangeState(State.NextScene);
		fadeAni.FadeOut ();
	}

	public void GotoNextScene(){
		//결과 창으로 넘어간다
		SceneMove.Instance.GotoResultScene();
	}


}
