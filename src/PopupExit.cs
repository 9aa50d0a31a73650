/*
 * Exit popup buttons: OK quits the app, and Cancel destroys the popup.
 */
using UnityEngine;

public class PopupExit : MonoBehaviour {



	public void OnClickOk(){
		//게임 종료
		Application.Quit ();
	}

	public void OnClickCancel(){
		transform.gameObject.SetActive (false);
		Destroy (transform.gameObject);
	}
}
