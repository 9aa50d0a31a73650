/*
 * Shows a success panel with a localized message chosen by PopupType or with a given string.
 * nowPopup records which popup is open until HiddenPopup resets it to NoneSucess.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupSucess : MonoBehaviour {

	public GameObject sucessPannel;
	public Text textMessage;
	public Text textButtonOk;

	public enum PopupType{NoneSucess, LoginSucess, ConfirmSucess, StartSucess};
	public PopupType nowPopup;

	public void ShowPopup(PopupType pType){
		nowPopup = pType;
		sucessPannel.SetActive (true);

		//버튼 제목 바꾸기
		textButtonOk.text = GameText.Instance.getGameString (GameText.StrNumber.TextOk);

		//팝업 종류에 따라 다른 글귀 출력
		switch (pType){
		// NoneSucess has no case, so showing it keeps whatever message text was last set.
		case PopupType.LoginSucess : 
			textMessage.text = GameText.Instance.getGameString (GameText.StrNumber.TextWelcome); 
			break;
		case PopupType.ConfirmSucess:
			textMessage.text = GameText.Instance.getGameString (GameText.StrNumber.TextRegisterSucess); 		
			break;
		case PopupType.StartSucess:
			textMessage.text = GameText.Instance.getGameString (GameText.StrNumber.TextClassStart); 
			break;
		}
	}

	public void ShowPopup(PopupType pType, string stringMessage){
		nowPopup = pType;
		sucessPannel.SetActive (true);

		//버튼 제목 바꾸기
		textButtonOk.text = GameText.Instance.getGameString (GameText.StrNumber.TextOk);

		// nowPopup still records pType here, even though the message is custom.
		textMessage.text = stringMessage;
	}

	public void HiddenPopup(){
		nowPopup = PopupType.NoneSucess;
		sucessPannel.SetActive (false);
	}

}
