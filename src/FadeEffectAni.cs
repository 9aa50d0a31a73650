/*
 * Starts the fade-in or fade-out animation through ChangeAni with In or Out, and keeps a flag that
 * scene controllers poll to learn that a fade-out has finished.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FadeEffectAni : AnimatorAni {

	public const int In = 0;
	public const int Out = 1;

	//FadeOut이 true면 씬을 이동
	bool isFadeOut;

	public void FadeIn(){
		isFadeOut = false;
		ChangeAni (In);
	}

	public void FadeOut(){
		ChangeAni (Out);
	}

	public bool GetFadeOut(){
		return isFadeOut;
	}

	public void SetFadeOutEnd(){
		isFadeOut = true;
	}
	public void SetFadeOut(bool isFade){
		isFadeOut = isFade;
	}

}
