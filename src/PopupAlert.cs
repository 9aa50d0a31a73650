/*
 * Shows an alert on alertPannel, either with a localized message chosen by AlertType or with
 * caller-supplied text. The OK label is refreshed from GameText on every show.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupAlert : MonoBehaviour {

	public GameObject alertPannel;
	public Text textAlert;
	public Text textButtonOk;

	public enum AlertType{LoginFail, ConfirmEmailFail, ConfirmPasswordFail, NetworkFail};

	public void ShowAlert(AlertType aType){
		alertPannel.SetActive (true);
		textButtonOk.text = GameText.Instance.getGameString (GameText.StrNumber.TextOk);

		// Each of the four AlertType values has a case, so textAlert is always replaced.
		switch (aType){
		case AlertType.LoginFail : 
			textAlert.text = GameText.Instance.getGameString (GameText.StrNumber.TextErrorLoginFail); 
			break;
		case AlertType.ConfirmEmailFail:
			textAlert.text = GameText.Instance.getGameString (GameText.StrNumber.TextErrorConfirmEmail); 		
			break;
		case AlertType.ConfirmPasswordFail:
			textAlert.text = GameText.Instance.getGameString (GameText.StrNumber.TextErrorConfrimPassword); 
			break;
		case AlertType.NetworkFail: 
			textAlert.text = GameText.Instance.getGameString (GameText.StrNumber.TextErrorNetwork); 
			break;
		}
	}

	public void ShowAlert(string stringAlert){
		alertPannel.SetActive (true);
		textButtonOk.text = GameText.Instance.getGameString (GameText.StrNumber.TextOk);
		// Shown as given, with no GameText lookup.
		textAlert.text = stringAlert;
	}

	public void HiddenAlert(){
		// Only hides the panel; the message text stays until the next show.
		alertPannel.SetActive (false);
	}

}
