using UnityEngine;

/// <summary>
/// The saved game and the round's data, kept across scenes. Made on first use; loads from PlayerPrefs
/// when made, and SaveGame writes back.
/// </summary>
public class GameDataManager : MonoBehaviour {

	static GameDataManager instance;
	public static GameDataManager Instance {
		get {
			if (instance == null) {
				instance = new GameObject ("GameDataManager").AddComponent<GameDataManager> ();
				DontDestroyOnLoad (instance.gameObject);
			}
			return instance;
		}
	}

	/// <summary>
	/// The board, index row*4+col with row 3 nearest the archers: 0 is empty, else that zombie's hp.
	/// </summary>
	public int[] zHp = new int[16];
	/// <summary>
	/// 0 while a move is left, 1 when none is.
	/// </summary>
	public int stateGameOver;
	public bool updateScore;
	public bool isLoadBanner;

	int nowScore;
	int nowCard;
	int bestScore;
	int bestCard;
	bool[] openCard = new bool[22];
	int gold;
	int playCount;
	int totalPlayCount;
	bool removeSound;
	int[] archerAtk = new int[4];

	void Awake () {
		bestScore = PlayerPrefs.GetInt ("bestScore");
		bestCard = PlayerPrefs.GetInt ("bestCard");
		for (int a = 0; a < 22; a++)
			openCard [a] = PlayerPrefs.GetInt ("openCard" + a) == 1;
		gold = PlayerPrefs.GetInt ("gold");
		playCount = PlayerPrefs.GetInt ("playCount");
		totalPlayCount = PlayerPrefs.GetInt ("totalPlayCount");
		removeSound = PlayerPrefs.GetInt ("removeSound") == 1;
		for (int a = 0; a < 4; a++)
			archerAtk [a] = PlayerPrefs.GetInt ("archerAtk" + a, 1);
	}

	public void SaveGame () {
		PlayerPrefs.SetInt ("bestScore", bestScore);
		PlayerPrefs.SetInt ("bestCard", bestCard);
		for (int a = 0; a < 22; a++)
			PlayerPrefs.SetInt ("openCard" + a, openCard [a] ? 1 : 0);
		PlayerPrefs.SetInt ("gold", gold);
		PlayerPrefs.SetInt ("playCount", playCount);
		PlayerPrefs.SetInt ("totalPlayCount", totalPlayCount);
		PlayerPrefs.SetInt ("removeSound", removeSound ? 1 : 0);
		for (int a = 0; a < 4; a++)
			PlayerPrefs.SetInt ("archerAtk" + a, archerAtk [a]);
		PlayerPrefs.Save ();
	}

	public void ResetPlayData () {
		nowScore = 0;
		nowCard = 0;
		stateGameOver = 0;
		for (int a = 0; a < 16; a++)
			zHp [a] = 0;
		AddNewZombie ();
		AddNewZombie ();
	}

	/// <summary>
	/// Puts one hp-2 zombie in a random empty cell, if there is one.
	/// </summary>
	public void AddNewZombie () {
		int empty = 0;
		for (int a = 0; a < 16; a++)
			if (zHp [a] == 0) empty++;
		if (empty == 0)
			return;

		int pick = Random.Range (0, empty);
		for (int a = 0; a < 16; a++) {
			if (zHp [a] == 0 && pick-- == 0) {
				zHp [a] = 2;
				OpenCard (GetCardNum (2));
				return;
			}
		}
	}

	/// <summary>
	/// The card of a zombie of that hp: the highest n with 2^(n+1) <= hp, so hp 2 is card 0 and hp 4 card 1.
	/// </summary>
	public int GetCardNum (int hp) {
		int card = 0;
		while (card < 21 && (4 << card) <= hp)
			card++;
		return card;
	}

	/// <summary>
	/// A card that appears on the board is opened and raises the round's and the best card.
	/// </summary>
	public void OpenCard (int card) {
		openCard [card] = true;
		if (card > nowCard) nowCard = card;
		if (card > bestCard) bestCard = card;
	}

	public void AddScore (int score) {
		nowScore += score;
		updateScore = true;
	}

	/// <summary>
	/// Stores the score as the best score when it beats it; returns whether it did (the new-record flag).
	/// </summary>
	public bool SetBestScore () {
		if (nowScore <= bestScore)
			return false;
		bestScore = nowScore;
		return true;
	}

	public int GetNowScore () { return nowScore; }
	public int GetBestScore () { return bestScore; }
	public int GetNowCard () { return nowCard; }
	public int GetBestCard () { return bestCard; }
	public bool GetOpenCard (int card) { return openCard [card]; }

	public int GetGold () { return gold; }
	public void AddGold (int add) { gold += add; }
	public bool UseAbleGold (int price) { return gold >= price; }
	public void UseGold (int price) { gold -= price; }

	public int GetArcherAtk (int idx) { return archerAtk [idx]; }
	public int GetAtkUpPrice (int idx) { return 100 * archerAtk [idx]; }
	public void AddArcherAtk (int idx, int add) {
		archerAtk [idx] += add;
		SaveGame ();
	}

	public int GetPlayCount () { return playCount; }
	public int GetTotalPlayCount () { return totalPlayCount; }
	public void AddplayCount () {
		playCount++;
		totalPlayCount++;
	}
	public void ResetPlayCount () { playCount = 0; }

	public bool GetRemoveSound () { return removeSound; }
	public void SetRemoveSound (bool isRemove) {
		removeSound = isRemove;
		SaveGame ();
	}
}
