/// <summary>
/// The game's strings, one for each StrNumber.
/// </summary>
public class GameText {

	public static readonly GameText Instance = new GameText ();

	/// <summary>
	/// Each value's number is its index in gameString, so the enum and the array must keep the same
	/// order and length.
	/// </summary>
	public enum StrNumber{ TextOk, TextErrorLoginFail, TextErrorConfirmEmail, TextErrorConfrimPassword, TextErrorNetwork, TextWelcome, TextRegisterSucess, TextClassStart };

	string[] gameString = {
		"OK",
		"Login failed.",
		"Please check your email address.",
		"The passwords do not match.",
		"Please check your network connection.",
		"Welcome!",
		"Your registration is complete.",
		"Let's start!",
	};

	public string getGameString(StrNumber strNumber){
		// A value with no string at its index throws IndexOutOfRangeException.
		return gameString [(int)strNumber];
	}
}
