/*
 * Owns the play scene's UI objects and is driven by PlaySceneControl. It shows score and gold from
 * GameDataManager and spawns the card, exit and bonus prefabs under blockCanvas. It forwards
 * bonus-round steps to the block manager on subBG2 and to the BonusPlayManager of the current
 * bonus panel. Component references are cached in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayUiManager : MonoBehaviour {

	public GameObject BgSet;
	public GameObject SubBgSet;
	public Sprite[] PlayBg;
	public Sprite[] PlaySubBg;

	//카드 애니메이션 관련 UI
	public GameObject blockCanvas;
	public GameObject getCardPrefab;
	GameObject getCardAni;
	CardViewAni cardAni;

	//카드 조작 관련 UI
	public GameObject subBG;
	NumberBlockManegement blockManager;

	//점수 출력 UI
	public Text textScore;
	public Text myScore;
	public Text myGold;

	//신기록 여부
	public bool isNewScore;

	public GameObject[] bestCard;
	BestNumBlock[] bestBlock;

	//나가기 버튼
	public GameObject exitPrefab;
	GameObject exitPopup;


	//보너스 게임
	public GameObject subBG2;
	BonusBlockManegement bounusBlockManager;
	public GameObject bonusPrefab;
	GameObject bonusPanel;
	BonusPlayManager bonusManager;

	public enum BgType{BGGREEN, BGBLUE,};

	// Use this for initialization
	void Start () {
		blockManager = subBG.GetComponent<NumberBlockManegement> ();
		bounusBlockManager = subBG2.GetComponent<BonusBlockManegement> ();

		// bestCard needs at least four entries; each slot's BestNumBlock is cached by index.
		bestBlock = new BestNumBlock[4];

		for(int a=0;a<4;a++){
			bestBlock [a] = bestCard [a].GetComponent<BestNumBlock> ();
		}
	}

	public void InitPlayUI(){
		isNewScore = false;
		InitPlayBg ();
		UpdateScoreUI ();
		UpdateModeUI ();
	}
	
	public void InitPlayBg(){
	}

	public void UpdateScoreUI(){
		myScore.text = GameDataManager.Instance.GetNowScore ().ToString();
		myGold.text = GameDataManager.Instance.GetGold ().ToString () + " G";
	}

	public void UpdateModeUI(){
		// All four slots are hidden first, and then ShowBestCard may reveal slot 0 only.
		for(int a=0;a<4;a++)
			bestCard [a].SetActive (false);

		ShowBestCard ();
	}
		
	public void ShowGetCardAni(){
		// Each call makes a new copy and overwrites getCardAni, so CloseGetCardAni acts on the
		// latest one.
		getCardAni = Instantiate (getCardPrefab);

		// Passing false keeps the prefab's local layout instead of its world position under the
		// canvas.
		getCardAni.transform.SetParent (blockCanvas.transform, false);
		LoadGetCardImage (GameDataManager.Instance.GetNowCard());
		cardAni = getCardAni.GetComponent<CardViewAni> ();

		getCardAni.SetActive (true);
		cardAni.DetailOpen ();
	}

	public void CloseGetCardAni(){
		cardAni.DetailClose ();
		ShowBestCardAni ();
	}

	public void LoadGetCardImage(int nowNum){
		// Loads the sprite by card number from a Resources folder; card 5 gives the path
		// Image/2048/z5/00.
		getCardAni.transform.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite> ("Image/2048/z" + nowNum.ToString () + "/00");
	}

	public void ShowBestCard(){
		// Slot 0 stays hidden while the recorded best card is 0 or less.
		if (GameDataManager.Instance.GetBestCard () > 0) {
			bestCard [0].SetActive (true);
			bestBlock [0].LoadBestCardImage (GameDataManager.Instance.GetBestCard ());
		}
	}

	public void ShowBestCardAni(){
		bestCard [0].SetActive (true);
		bestBlock [0].LoadBestCardImage (GameDataManager.Instance.GetNowCard ());
		bestBlock [0].ShowBestCardAni ();
	}

	public void ShowAllCard(){
		blockManager.ShowAllCard ();
	}

	public void HiddenAllCard(){
		blockManager.HiddenAllCard ();
	}


	public void ShowExitPopup(){
		// While a popup is open, another Escape press makes no second one.
		if (exitPopup != null) return;
		exitPopup = Instantiate(exitPrefab);
		exitPopup.transform.SetParent (blockCanvas.transform, false);
		exitPopup.SetActive (true);
	}
	/// <summary>
	/// Unity treats a destroyed object as null, so after this method or the popup's own cancel
	/// button destroys it, ShowExitPopup can open a new one.
	/// </summary>
	public void HiddenExitPopup(){
		exitPopup.SetActive (false);
		Destroy (exitPopup.gameObject);
	}



	public void ShowBonusPanel(){
		bonusPanel = Instantiate (bonusPrefab);
		bonusPanel.transform.SetParent (blockCanvas.transform, false);
		bonusPanel.SetActive (true);

		// bonusManager is only assigned here, so the cool-image and text methods below need
		// ShowBonusPanel to have run first.
		bonusManager = bonusPanel.GetComponent<BonusPlayManager> ();
		bounusBlockManager.BonusGameStart ();
	}
	public void BounusReady(){
		bounusBlockManager.BonusGotoReady ();
	}
	public void BounusAttack(){
		bounusBlockManager.BonusGotoAttack (); 
	}
	public void HiddenBonusPanel(){
		bounusBlockManager.HiddenBonusBlock ();
		// The panel is deactivated, not destroyed; the next ShowBonusPanel makes a new one.
		bonusPanel.SetActive (false);
	}

	public void ShowCoolImage(){
		bonusManager.ShowCoolImage ();
	}

	public void HiddenCoolImage(){
		bonusManager.HiddenCoolImage ();
	}

	public void UpdateCoolImage(float nowTime, float maxTime){
		bonusManager.UpdateCoolImage (nowTime, maxTime);
	}

	public void ShowBonusText(){
		bonusManager.ShowBonusText ();
	}
	public void HiddenBonusText(){
		bonusManager.HiddenBonusText ();
	}
	public void ShowGameoverText(){
		bonusManager.ShowGameoverText ();
	}
	public void HiddenGameoverText(){
		bonusManager.HiddenGameoverText ();
	}

	/// <summary>
	/// Called once per new touch during the bonus Play phase.
	/// </summary>
	public void OnClickTapButton(){
		bounusBlockManager.BonusAttackStart ();
	}
}
