using UnityEngine;

/// <summary>
/// Drives the object's Animator by one state value; the subclasses name the indexes.
/// </summary>
public class AnimatorAni : MonoBehaviour {

	public void ChangeAni(int aniIndex){
		GetComponent<Animator> ().SetInteger ("aniState", aniIndex);
	}
}
