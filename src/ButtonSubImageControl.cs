/*
 * Swaps subImage to newColor on press and restores the color saved at press time on release.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonSubImageControl : MonoBehaviour {

	public Image subImage;
	public Color newColor;
	Color origin;


	public void ButtonDown(){
		origin = subImage.color;
		subImage.color = newColor;
	}

	public void ButtonOn(){

	}

	public void ButtonUp(){
		subImage.color = origin;

	}




}
