/*
 * Switches to the play or the result scene by name, through one shared instance that holds no
 * state.
 */
using UnityEngine.SceneManagement;

public class SceneMove {

	public static readonly SceneMove Instance = new SceneMove ();

	public void GotoPlayScene(){
		SceneManager.LoadScene ("PlayScene");
	}

	public void GotoResultScene(){
		SceneManager.LoadScene ("ResultScene");
	}
}
