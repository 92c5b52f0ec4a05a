// Stand-in for the SocialConnector share plug-in, which is not rebuilt: a share prints its call.
using UnityEngine;

public class SocialConnector {

	public static void Share(string text, string url) {
		Debug.Log("SocialConnector.Share(" + text + ", " + url + ")");
	}

	public static void Share(string text, string url, string textureUrl) {
		Debug.Log("SocialConnector.Share(" + text + ", " + url + ", " + textureUrl + ")");
	}
}
