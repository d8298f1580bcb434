/*
 * Opens store pages from button handlers: a publisher search derived from the bundle identifier,
 * or the app's own details page.
 */
using UnityEngine;

public class URLButton : MonoBehaviour {
	string bundle;
	string companyName;

	void Awake() {
		bundle = Application.bundleIdentifier;
	}

	/// <summary>
	/// Compares the bundle id's publisher part, up to its second dot.
	/// </summary>
	void SetCompanyName() {
		// For "com.abc.game" the first dot is at 3 and the second at 7, so the publisher is
		// "com.abc"; with no second dot the whole id is used.
		int secondDot = bundle.IndexOf ('.', bundle.IndexOf ('.') + 1);
		string publisher = secondDot >= 0 ? bundle.Substring (0, secondDot) : bundle;

		// A publisher with no case leaves companyName unchanged, which is null until a match.
		switch (publisher) {							
		case "com.evrotro":
			companyName = "Harbor+Pixel+Works";
			break;
		case "com.sellatia":
			companyName = "Lumen+Tree+Labs";
			break;
		case "com.zalteza":
			companyName = "Copper+Kite+Media";
			break;
		case "com.renvezo":
			companyName = "Orbit+Fern+Play";			
			break;
		case "com.bridavan":
			companyName = "Velvet+Arcade";
			break;						
		}
	}
	
	public void FreeGamesBtn() {
		SetCompanyName ();

		if (Debug.isDebugBuild) {
			Debug.Log(companyName);
		}		

		Application.OpenURL("market://search?q=pub:" + companyName);
	}

	public void RateUs() {
		if(Debug.isDebugBuild) {
			Debug.Log(bundle);
		}

		Application.OpenURL("market://details?id=" + bundle);
	}

}
