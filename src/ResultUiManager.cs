/*
 * Fills the result scene's text and toggles from GameDataManager. This covers the scores, which of
 * 22 open cards are shown, the sound buttons, and four attack levels and prices along with gold.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultUiManager : MonoBehaviour {

	public GameObject BgSet;
	public Sprite[] PlayBg;
	public GameObject[] openZombie;

	public Text resultScore;
	public Text resultBest;
	public Text myGold;

	//음악 버튼
	public GameObject buttonSoundOn;
	public GameObject buttonSoundOff;
	public Button[] atkButton;

	public Text[] aktLevel;
	public Text[] atkPrice;

	// Use this for initialization
	void Start () {
	}

	public void InitResultUI(){
		InitResultBg ();

		resultScore.text = GameDataManager.Instance.GetNowScore ().ToString();
		resultBest.text = GameDataManager.Instance.GetBestScore ().ToString ();

		// openZombie needs at least 22 entries; slot a is active exactly when card a is open.
		for(int a=0;a<22;a++){
			
			if (GameDataManager.Instance.GetOpenCard (a)) {
				openZombie [a].transform.gameObject.SetActive (true);
			} else {
				openZombie [a].transform.gameObject.SetActive (false);
			}

		}

		UpdateSoundButtonUi ();
		UpdateArcherDataUi ();
	}
	
	public void InitResultBg(){
	}

	public void UpdateSoundButtonUi(){
		// Exactly one of the two buttons is visible, and it is Off while sound is removed.
		if (GameDataManager.Instance.GetRemoveSound ()) {
			buttonSoundOn.SetActive (false);
			buttonSoundOff.SetActive (true);
		} else {
			buttonSoundOn.SetActive (true);
			buttonSoundOff.SetActive (false);
		}
	}

	public void UpdateArcherDataUi(){

		for(int a=0;a<4;a++){
			aktLevel [a].text = GameDataManager.Instance.GetArcherAtk (a).ToString();
			atkPrice [a].text =  GameDataManager.Instance.GetAtkUpPrice (a).ToString();
		}

		// Gold is shown with a " G" suffix, such as 1500 G.
		myGold.text = GameDataManager.Instance.GetGold().ToString()+" G";
	}



}
