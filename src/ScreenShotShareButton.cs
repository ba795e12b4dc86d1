/*
 * Holds the message, link and image path that ScreenShotButton fills in, and passes them to
 * SocialConnector.Share when clicked.
 */
using UnityEngine;

public class ScreenShotShareButton : MonoBehaviour {
	public string text = string.Empty;
	public string url = string.Empty;
	public string textureUrl = string.Empty;

	public void OnClick() {
		SocialConnector.Share( this.text, this.url, this.textureUrl );
	}
}
