using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The best-card slot. Animation indexes are 0 idle and 1 show.
/// </summary>
public class BestNumBlock : AnimatorAni {

	public void LoadBestCardImage(int nowNum){
		// Same path as PlayUiManager.LoadGetCardImage.
		GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Image/2048/z" + nowNum.ToString () + "/00");
	}

	public void ShowBestCardAni(){
		ChangeAni (1);
	}
}
