// The start: it does the Unity player's part. It builds the scene as the Unity scene holds it, with
// blank placeholders in the inspector fields, then reads a line at a time: a number presses that
// input code, "ui N" clicks the menu cell of stage index N, "pause" and "resume" pass the application
// pause on. After each line it runs one second of frames and prints "state N".
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	public static void Main() {
		string line;

		start();
		while((line = Console.ReadLine()) != null) {
			input(line);
		}
	}

	public static void start() {
		Transform system = new GameObject("System").transform;

		MainProcessCode mainProcessCode = child<MainProcessCode>(system);
		mainProcessCode.prefabFadeBase = prefab("prefabFadeBase");
		mainProcessCode.prefabRectangleTrapBase = prefab("prefabRectangleTrapBase");
		mainProcessCode.prefabRectangleNormalBase = prefab("prefabRectangleNormalBase");
		mainProcessCode.prefabReviewBase = prefab("prefabReviewBase");
		for(int i = 0 ; i < 50 ; i++) {
			mainProcessCode.spriteQ[i] = (Sprite)Resources.Load("Sprites/q" + i, typeof(Sprite));
			mainProcessCode.spriteA[i] = (Sprite)Resources.Load("Sprites/a" + i, typeof(Sprite));
		}
		child<ConnectionCode>(system);
		child<ResourceCode>(system);
		child<IntroCode>(system);
		child<MenuCode>(system).prefabCellBase = prefab("prefabCellBase");
		child<PlayCode>(system);
		child<MissCode>(system);
		child<SuccessCode>(system);
		child<SoundCode>(system);

		// The plug-ins' objects, whose calls the stand-in prints.
		foreach(string name in new[] { "SimpleAndroidNotificationsCode", "IgaworksAndroidInit", "FirebaseAnalyticsCode", "Sap2Tcp2Share",
				"AdMobBannerCode", "AdMobMediumRectangleCode", "AdMobInterstitialCode", "AdMobNativeExpressAdCode", "DebugText" }) {
			new GameObject(name);
		}

		Host.Load();
		frames();
	}

	static T child<T>(Transform system) where T : Component {
		GameObject gameObject = new GameObject(typeof(T).Name);
		gameObject.transform.SetParent(system);
		return gameObject.AddComponent<T>();
	}

	static GameObject prefab(string name) {
		return (GameObject)Resources.Load("Prefabs/" + name, typeof(GameObject));
	}

	public static void input(string line) {
		string[] words = line.Trim().Split(' ');
		int number;

		if(words[0] == "ui" && int.TryParse(words[words.Length - 1], out number) && number >= 0 && number < 50) {
			MenuCode.objectCellBase[number]?.GetComponent<Button>().onClick.Invoke();
		}else if(words[0] == "pause" || words[0] == "resume") {
			Host.Pause(words[0] == "pause");
		}else if(int.TryParse(words[0], out number)) {
			// A touch fills the first free input slot.
			InputCode.input_status[InputCode.input_status[0] == 0 ? 0 : 1] = number;
		}
		frames();
	}

	static void frames() {
		Host.Frames(60);
		Console.WriteLine("state " + MainProcessCode.main_state);
	}
}
