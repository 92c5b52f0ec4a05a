/*
 * Runs the game's top-level loop as a static state machine: each LateUpdate either finishes a
 * pending scene change, counts down a wait or ad-rectangle timer, handles ad-return and
 * review-dialog input, or passes the frame to the process method of the scene component that
 * matches main_state. A scene change is split into two calls. setChangeState records the target
 * and may start a fade, and updateChangeState later calls that scene's init and clears the
 * request. Most state is held in static fields so the scene components can share it. Awake must
 * run first, because it fills the component references, creates the hidden overlay objects and
 * loads saved progress from PlayerPrefs. The class also handles ad overlays, sharing, review
 * prompts and analytics, all reached by SendMessage to scene objects found by name.
 */
using UnityEngine;

[System.Serializable]
public class MainProcessCode : MonoBehaviour {

	public GameObject prefabFadeBase;
	public GameObject prefabRectangleTrapBase;
	public GameObject prefabRectangleNormalBase;
	public GameObject prefabReviewBase;
	public Sprite[] spriteQ = new Sprite[50];
	public Sprite[] spriteA = new Sprite[50];

	[System.NonSerialized]
	public static int main_state = 0;
	/// <summary>
	/// Target of a pending scene change. While it is nonzero, updateChangeState takes over whole
	/// frames until the target's init has run.
	/// </summary>
	[System.NonSerialized]
	public static int change_state = 0;
	[System.NonSerialized]
	public static ConnectionCode connectionCode;
	[System.NonSerialized]
	public static ResourceCode resourceCode;
	[System.NonSerialized]
	public static IntroCode introCode;
	[System.NonSerialized]
	public static MenuCode menuCode;
	[System.NonSerialized]
	public static PlayCode playCode;
	[System.NonSerialized]
	public static MissCode missCode;
	[System.NonSerialized]
	public static SuccessCode successCode;
	[System.NonSerialized]
	public static GameObject objectFadeBase;
	[System.NonSerialized]
	public static GameObject objectRectangleTrapBase;
	[System.NonSerialized]
	public static GameObject objectRectangleNormalBase;
	[System.NonSerialized]
	public static GameObject objectReviewBase;

	[System.NonSerialized]
	public const int STATE_NULL            =    0;
	[System.NonSerialized]
	public const int STATE_RESOURCE        = 1000;
	[System.NonSerialized]
	public const int STATE_INTRO           = 2000;
	[System.NonSerialized]
	public const int STATE_MENU            = 3000;
	[System.NonSerialized]
	public const int STATE_PLAY            = 5000;
	[System.NonSerialized]
	public const int STATE_MISS            = 6000;
	[System.NonSerialized]
	public const int STATE_SUCCESS         = 7000;

	[System.NonSerialized]
	public static int sub_state               = 0;
	/// <summary>
	/// While this is nonzero, LateUpdate only counts it down. Everything else is skipped, including
	/// InputCode.clearInput.
	/// </summary>
	[System.NonSerialized]
	public static float wait_timer            = 0.0f;
	/// <summary>
	/// Set in LateUpdate's STATE_NULL branch. OnApplicationPause ignores pauses until that start-up
	/// pass has run.
	/// </summary>
	[System.NonSerialized]
	public static int suspend_resume_key      = 0;
	/// <summary>
	/// Seconds left before the pending scene's init: 0.5 after a fading change, 0 for an instant
	/// one.
	/// </summary>
	[System.NonSerialized]
	public static float change_state_timer    = 0.0f;
	[System.NonSerialized]
	public static int change_state_type       = 0;
	/// <summary>
	/// While true, LateUpdate handles only the review dialog's two buttons and then returns.
	/// show_review_type 1 selects the hint text and opens the hint after the player accepts.
	/// </summary>
	[System.NonSerialized]
	public static bool show_review            = false;
	[System.NonSerialized]
	public static int show_review_type        = 0;

	[System.NonSerialized]
	public const float CHANGE_STATE_TIMER_SPEED = 0.5f;

	/// <summary>
	/// RECTANGLE_TYPE_COUNT_TRAP is only an argument to showRectangle, which resolves it to NORMAL
	/// or TRAP. Because of that, rectangle_type itself only ever holds 0 or 1.
	/// </summary>
	[System.NonSerialized]
	public const int RECTANGLE_TYPE_NORMAL      =  0;
	[System.NonSerialized]
	public const int RECTANGLE_TYPE_TRAP        =  1;
	[System.NonSerialized]
	public const int RECTANGLE_TYPE_COUNT_TRAP  =  2;
	[System.NonSerialized]
	public static int rectangle_type  = 0;
	[System.NonSerialized]
	public static float rectangle_timer = 0.0f;
	[System.NonSerialized]
	public static int rectangle_v_type = 0;
	/// <summary>
	/// Vertical offsets for the trap overlay's "base/ad" child, indexed by rectangle_v_type, which
	/// hideRectangle picks in the range 0 to 5.
	/// </summary>
	[System.NonSerialized]
	public static float[] rectangle_v_array = new float[6];
	/// <summary>
	/// Per-index countdowns used by showRectangle. They start at 0, so the first COUNT_TRAP call
	/// for an index drops it to -1 and shows a trap at once.
	/// </summary>
	[System.NonSerialized]
	public static int[] trap_counts = new int[5];

	[System.NonSerialized]
	public static bool interstitial_load = false;
	[System.NonSerialized]
	public const int NATIVE_EXPRESS_AD_TYPE_NORMAL = 0;
	[System.NonSerialized]
	public const int NATIVE_EXPRESS_AD_TYPE_COUNT = 1;
	[System.NonSerialized]
	public static int[] interstitial_counts = new int[5];
	[System.NonSerialized]
	public static int ignore_count = 0;

	/// <summary>
	/// -1 means no press. checkUIButtonInput returns the value and resets it.
	/// </summary>
	[System.NonSerialized]
	public static int ui_button_input_status = -1;

	[System.NonSerialized]
	public static int stage_selected = 0;

	[System.NonSerialized]
	public static float data_volume = 1.0f;

	/// <summary>
	/// Per-stage status for 50 stages, persisted by saveData under one key per index. A first
	/// launch sets stage 0 to 1, and checkAndSendRetention counts entries equal to 2.
	/// </summary>
	[System.NonSerialized]
	public static int[] data_clear  = new int[50];
	[System.NonSerialized]
	public static int[] data_hint  = new int[50];

	[System.NonSerialized]
	public static int data_is_review = 0;
	[System.NonSerialized]
	public static int data_hint_count = 0;
	[System.NonSerialized]
	public static int data_retention = 0;

	[System.NonSerialized]
	public static int firebase_launch_count = 0;

	[System.NonSerialized]
	public const int RESULT_NULL                  = 0;
	[System.NonSerialized]
	public const int RESULT_MISS                  = 1000;
	[System.NonSerialized]
	public const int RESULT_SUCCESS               = 2000;


	/// <summary>
	/// Order matters here. The component lookups must succeed before LateUpdate dispatches to them,
	/// and loadData followed at once by saveData means a first launch writes its defaults and the
	/// "check" key straight away.
	/// </summary>
	public void Awake() {

		float screen_refreshRate = 60.0f;

		Time.timeScale = 1.0f;

		// vSync is turned off because Unity ignores targetFrameRate while vSyncCount is nonzero.
		Application.targetFrameRate = (int)screen_refreshRate;
		QualitySettings.vSyncCount = 0;

		connectionCode = GameObject.Find("System/ConnectionCode").GetComponent<ConnectionCode>();
		resourceCode   = GameObject.Find("System/ResourceCode").GetComponent<ResourceCode>();
		introCode      = GameObject.Find("System/IntroCode").GetComponent<IntroCode>();
		menuCode       = GameObject.Find("System/MenuCode").GetComponent<MenuCode>();
		playCode       = GameObject.Find("System/PlayCode").GetComponent<PlayCode>();
		missCode       = GameObject.Find("System/MissCode").GetComponent<MissCode>();
		successCode    = GameObject.Find("System/SuccessCode").GetComponent<SuccessCode>();

		// Both rectangle overlays and the review dialog are created inactive. runRectangle and
		// showReview activate them later.
		objectRectangleTrapBase   = Instantiate(prefabRectangleTrapBase)   as GameObject;
		objectRectangleTrapBase.SetActive(false);
		objectRectangleNormalBase = Instantiate(prefabRectangleNormalBase) as GameObject;
		objectRectangleNormalBase.SetActive(false);
		objectReviewBase = Instantiate(prefabReviewBase) as GameObject;
		objectReviewBase.SetActive(false);

		loadData();
		saveData();

		loadFirebaseData();
		saveFirebaseData();
	}



	/// <summary>
	/// Scales the actual screen against a reference size. For example, a 640x1136 screen with
	/// 320x568 gives (2, 2).
	/// </summary>
	public Vector2 AutoResize (int screenWidth, int screenHeight) {
		float resizeRatioX = (float)Screen.width / screenWidth;
		float resizeRatioY = (float)Screen.height / screenHeight;

		Vector2 resizeRatio = new Vector2(resizeRatioX, resizeRatioY);
		
		Debug.Log("resizeRatio:"+resizeRatio);

		return resizeRatio;
	}

	/// <summary>
	/// Calls destroy on each scene component and then forces a garbage collection.
	/// </summary>
	public void destroyAll() {
		resourceCode.destroy();
		introCode.destroy();
		menuCode.destroy();
		playCode.destroy();
		missCode.destroy();
		successCode.destroy();

		System.GC.Collect();
	}

	public void OnApplicationPause(bool pauseStatus) { 

		// On suspend, the two local notifications are cancelled and rescheduled with DataCode's
		// short and long values, the suspend handler is notified, and progress is saved. Resume
		// only logs.
		if(suspend_resume_key == 123456) {
			if (pauseStatus) { 
				Debug.Log ("=== OnApplicationPause is Suspend!"); 
				GameObject.Find("SimpleAndroidNotificationsCode").SendMessage("CancelAll");
				GameObject.Find("SimpleAndroidNotificationsCode").SendMessage("ScheduleNormal_short", DataCode.LOCAL_PUSH_SHORT);
				GameObject.Find("SimpleAndroidNotificationsCode").SendMessage("ScheduleNormal_long" , DataCode.LOCAL_PUSH_LONG );
				GameObject.Find("IgaworksAndroidInit").SendMessage("suspend");

				saveData();
			}else { 
				Debug.Log ("=== OnApplicationPause is Resume!"); 
			} 
		}

	}

	public void OnApplicationQuit() { 
	}

	// シーン変更
	public void setChangeState(int state, int type) {

		if(type == 0) {
			if(objectFadeBase == null) {
				objectFadeBase = Instantiate(prefabFadeBase) as GameObject;
			}
			setAnimation(objectFadeBase.transform.FindChild("anim").GetComponent<Animation>(), "fade_out");
			change_state_timer = 0.5f;
		}

		if(type == 1) {
			change_state_timer = 0;
		}

		change_state = state;
		change_state_type = type;
	}

	// シーン変更
	public bool updateChangeState() {

		bool result = false;

		if (change_state != STATE_NULL) {

			result = true;

			change_state_timer -= Time.deltaTime;

			if(change_state_timer <= 0) {

				// Only type 0 created the fade object, so fade_in is played only for that type.
				if(change_state_type == 0) {
					setAnimation(objectFadeBase.transform.FindChild("anim").GetComponent<Animation>(), "fade_in");

				}

				// init is called exactly once per change, and the following reset to STATE_NULL
				// stops it from repeating.
				switch (change_state) {
					case STATE_RESOURCE:
						resourceCode.init();
						break;
					case STATE_INTRO:
						introCode.init();
						break;
					case STATE_MENU:
						menuCode.init();
						break;
					case STATE_PLAY:
						playCode.init();
						break;
					case STATE_MISS:
						missCode.init();
						break;
					case STATE_SUCCESS:
						successCode.init();
						break;
				}

				change_state = STATE_NULL;
			}

		}

		return result;
	}

	// UIボタンを押した！
	public bool checkInput(int code) {

		int i = 0;
		bool result = false;

		for(i = 0 ; i < 2 ; i++) {
			if(InputCode.input_status[i] == code) {
				result = true;
				InputCode.input_status[i] = 0;
			}
		}
				
		return result;
	}

	// UIボタンを押した！
	public bool checkInputNotChangeNull(int code) {

		int i = 0;
		bool result = false;

		for(i = 0 ; i < 2 ; i++) {
			if(InputCode.input_status[i] == code) {
				result = true;
			}
		}
				
		return result;
	}

	// UIボタンを押した！
	public bool checkInputRollOverStatus(int code) {

		int i = 0;
		bool result = false;

		for(i = 0 ; i < 2 ; i++) {
			if(InputCode.input_rollover_status[i] == code) {
				result = true;
			}
		}

		return result;
	}

	// UIボタンを押した！
	public int checkUIButtonInput() {
		int i = -1;

		i = ui_button_input_status;
		ui_button_input_status = -1;

		return i;
	}


	// メイン処理
	public void LateUpdate() {

		if(true == updateChangeState()) {
			return;
		}

		if(wait_timer != 0) {
			wait_timer -= Time.deltaTime;
			if(wait_timer <= 0) {
				wait_timer = 0;
			}
		}else {


			// True while a rectangle countdown is still running. On the frame the overlay appears
			// it returns false, so processing continues.
			if(true == runRectangle()) {
				return;
			}


// Codes 40000000 and 40000001 move the trap overlay's "base/ad" child up or down by 0.05 and write
// the new y to DebugText.
if(true == checkInput(40000000)) {
	float ny = objectRectangleTrapBase.transform.FindChild("base/ad").transform.localPosition.y + 0.05f ;
	Vector3 nv = objectRectangleTrapBase.transform.FindChild("base/ad").transform.localPosition;
	nv.y = ny;
	objectRectangleTrapBase.transform.FindChild("base/ad").transform.localPosition = nv;
	GameObject.Find("DebugText").GetComponent<TextMesh>().text = ">>>" + objectRectangleTrapBase.transform.FindChild("base/ad").transform.localPosition.y;
}
if(true == checkInput(40000001)) {
	float ny2 = objectRectangleTrapBase.transform.FindChild("base/ad").transform.localPosition.y - 0.05f ;
	Vector3 nd = objectRectangleTrapBase.transform.FindChild("base/ad").transform.localPosition;
	nd.y = ny2;
	objectRectangleTrapBase.transform.FindChild("base/ad").transform.localPosition = nd;
	GameObject.Find("DebugText").GetComponent<TextMesh>().text = ">>>" + objectRectangleTrapBase.transform.FindChild("base/ad").transform.localPosition.y;
}

// Code 20000019 closes whichever rectangle overlay is showing.
if(true == checkInput(20000019)) {
	SoundCode.playSE(0, true);
	hideRectangle();
}

			// While a trap overlay is active, nothing below runs. Only hideRectangle, through code
			// 20000019, resets rectangle_type.
			if(rectangle_type == RECTANGLE_TYPE_TRAP) {
				return;
			}

			// A status of 1 is acknowledged by resetting it and restoring the saved volumes. If
			// the present flag is also set, play opens the second hint and miss jumps straight to
			// success without a fade.
			if(1 == ADGenerationMovieCode.checkStatus()) {
				ADGenerationMovieCode.setStatus(0);


				SoundCode.setBGMVolume(data_volume);
				SoundCode.setSEVolume(data_volume);

				if(1 == ADGenerationMovieCode.checkPresent()) {
					ADGenerationMovieCode.setPresent(0);
					if(main_state == STATE_PLAY) {
						playCode.openHint2();
					}
					if(main_state == STATE_MISS) {
						setChangeState(STATE_SUCCESS, 1);
					}

				}

				return;
			}

			if(true == show_review) {

				if(true == checkInput(20000015)) {
					SoundCode.playSE(0, true);
					show_review = false;
					showReview(false);

					// reviewCall saves data_is_review = 1 before the store page opens, so the flag
					// survives if the app is then suspended.
					reviewCall();
					if(show_review_type == 1) {
						playCode.openHint2();
					}

				}

				if(true == checkInput(20000016)) {
					SoundCode.playSE(0, true);
					show_review = false;
					showReview(false);

				}

				return;

			}



			// Codes 40000000 to 40000003 are forwarded to the native express ad object. Code
			// 40000004 shows the AutoResize ratio for a 320x568 reference.
			if(true == checkInput(40000000)) {
				GameObject.Find("AdMobNativeExpressAdCode").SendMessage("_heightUp");
			}

			if(true == checkInput(40000001)) {
				GameObject.Find("AdMobNativeExpressAdCode").SendMessage("_heightDown");
			}

			if(true == checkInput(40000002)) {
				GameObject.Find("AdMobNativeExpressAdCode").SendMessage("_zoomUp");
			}
			
			if(true == checkInput(40000003)) {
				GameObject.Find("AdMobNativeExpressAdCode").SendMessage("_zoomDown");
			}

			if(true == checkInput(40000004)) {
				Vector2 v2 = AutoResize(320, 568);
				GameObject.Find("DebugText").GetComponent<TextMesh>().text  = "v2:" + v2;
			}



			switch (main_state) {
				case STATE_NULL:
	// First pass only. It applies the saved volume, arms the pause handler and starts the resource
	// scene. main_state is not changed here.
	SoundCode.setBGMVolume(data_volume);
	SoundCode.setSEVolume(data_volume);

					suspend_resume_key      = 123456;
					resourceCode.init();
					break;
				case STATE_RESOURCE:
					resourceCode.process();
					break;
				case STATE_INTRO:
					introCode.process();
					break;
				case STATE_MENU:
					menuCode.process();
					break;
				case STATE_PLAY:
					playCode.process();
					break;
				case STATE_MISS:
					missCode.process();
					break;
				case STATE_SUCCESS:
					successCode.process();
					break;
			}

			InputCode.clearInput();
		}



	}

	// アニメ開始
	public void setAnimation(Animation anim, string anim_str) {
		anim[anim_str].speed = 1.0f;
		anim[anim_str].time  = 0.0f;
		anim.Play(anim_str);
	}
	// アニメ開始
	public void setAnimationNonSetSpeed(Animation anim, string anim_str) {
		anim[anim_str].time  = 0.0f;
		anim.Play(anim_str);
	}
	// アニメ停止
	public void stopAnimation(Animation anim, string anim_str) {
		anim[anim_str].speed = 1.0f;
		anim[anim_str].time  = 0.0f;
		anim.Stop();
	}
	// アニメ中か？
	public bool checkIsPlayAnimation(Animation anim, string anim_str) {
		return anim.IsPlaying(anim_str);
	}
	// アニメON/OFF
	public void enabledAnimation(Animation anim, string anim_str, bool flag) {
		anim[anim_str].enabled = flag;
	}

	// データ読込
	public void loadData() {
		int i = 0;
		int flag = PlayerPrefs.GetInt("check");
		if(flag == 0) {
			Debug.Log("=== RESET DATA ===");
			PlayerPrefs.SetInt("check", 1);
			data_volume     = 1.0f;
			data_is_review  = 0;
			for(i = 0 ; i < 50 ; i++) {
				data_clear[i]   = 0;
				data_hint[i]    = 0;
			}
			data_clear[0]   = 1;
			data_retention  = 0;
		}else {
			Debug.Log("=== CONTINUE DATA ===");
			data_volume    = PlayerPrefs.GetFloat("data_volume");
			// data_is_review is saved as a float and cast back to int here.
			data_is_review = (int)PlayerPrefs.GetFloat("data_is_review");
			data_hint_count = PlayerPrefs.GetInt("data_hint_count");
			for(i = 0 ; i < 50 ; i++) {
				data_clear[i] = PlayerPrefs.GetInt("data_clear["+i+"]");
				data_hint[i]  = PlayerPrefs.GetInt("data_hint["+i+"]");
			}
			data_retention = PlayerPrefs.GetInt("data_retention");
		}
	}
	// データ保存
	public void saveData() {

		int i = 0;

		Debug.Log("=== SAVE DATA ===");
		PlayerPrefs.SetInt("check", 1);
		PlayerPrefs.SetFloat("data_volume", data_volume);
		PlayerPrefs.SetFloat("data_is_review", data_is_review);
		PlayerPrefs.SetInt("data_hint_count", data_hint_count);

		for(i = 0 ; i < 50 ; i++) {
			PlayerPrefs.SetInt("data_clear["+i+"]", data_clear[i]);
			PlayerPrefs.SetInt("data_hint["+i+"]",  data_hint[i] );
		}

		PlayerPrefs.SetInt("data_retention", data_retention);

	}

	public void reviewCall() {
		data_is_review = 1;
		saveData();
		Application.OpenURL(DataCode.ANDROID_REVIEW_URL);
	}

	/// <summary>
	/// A show_review_type other than 0 or 1 leaves the text from the previous showing.
	/// </summary>
	public void showReview(bool flag) {
	
		if(flag == true) {

			if(show_review_type == 0) {
				objectReviewBase.transform.FindChild("base/Canvas/Text").GetComponent<UnityEngine.UI.Text>().text = DataCode.DIALOG_REVIEW_AUTO;
	
			}else if(show_review_type == 1) {
				objectReviewBase.transform.FindChild("base/Canvas/Text").GetComponent<UnityEngine.UI.Text>().text = DataCode.DIALOG_REVIEW_HINT;
	
			}

			objectReviewBase.SetActive(true);
		}else {
			objectReviewBase.SetActive(false);
		}
	}


	// firebaseデータ読込
	public void loadFirebaseData() {
		int flag = PlayerPrefs.GetInt("firebase_check");
		if(flag == 0) {
			Debug.Log("=== FIREBASE RESET DATA ===");
			PlayerPrefs.SetInt("firebase_check", 1);
			firebase_launch_count      = 0;
		}else {
			Debug.Log("=== FIREBASE CONTINUE DATA ===");
			firebase_launch_count      = PlayerPrefs.GetInt("firebase_launch_count");
		}
	}
	// firebaseデータ保存
	public void saveFirebaseData() {

		Debug.Log("=== FIREBASE SAVE DATA ===");
		PlayerPrefs.SetInt("firebase_check", 1);
		PlayerPrefs.SetInt("firebase_launch_count", firebase_launch_count);
	}

	/// <summary>
	/// Types 0 to 2 send text, image name and share to the "Sap2Tcp2Share" object, in that order.
	/// The image name is the mapped id plus "-1" for the question image or "-2" for the answer
	/// image, so an id mapped to "abc" gives "abc-1.png". Types 1 and 2 replace "&lt;title&gt;"
	/// with the stage name. Types 3 and 4 share text only.
	/// </summary>
	public void shareCall(int type, int index) {
		if(type == 0) {
			string filename = "file name is:" + DataCode.CHANGE_IMAGE_NAME_TO_ID[DataCode.getData_QUEST_IMG_ID(index)] + "-1" + ".png";
			Debug.Log(filename);
			GameObject.Find("Sap2Tcp2Share").SendMessage("setText", DataCode.TWITTER_MESSAGE0);
			GameObject.Find("Sap2Tcp2Share").SendMessage("setName", ""+DataCode.CHANGE_IMAGE_NAME_TO_ID[DataCode.getData_QUEST_IMG_ID(index)] + "-1" + ".png");
			GameObject.Find("Sap2Tcp2Share").SendMessage("share");
		}
		if(type == 1) {
			string message1 = DataCode.TWITTER_MESSAGE1.Replace("<title>", DataCode.getData_STAGE_NAME(index));
			GameObject.Find("Sap2Tcp2Share").SendMessage("setText", message1);
			GameObject.Find("Sap2Tcp2Share").SendMessage("setName", ""+DataCode.CHANGE_IMAGE_NAME_TO_ID[DataCode.getData_QUEST_IMG_ID(index)] + "-1" + ".png");
			GameObject.Find("Sap2Tcp2Share").SendMessage("share");
		}
		if(type == 2) {
			string message2 = DataCode.TWITTER_MESSAGE2.Replace("<title>", DataCode.getData_STAGE_NAME(index));
			GameObject.Find("Sap2Tcp2Share").SendMessage("setText", message2);
			GameObject.Find("Sap2Tcp2Share").SendMessage("setName", ""+DataCode.CHANGE_IMAGE_NAME_TO_ID[DataCode.getData_ANS_IMG_ID(index)] + "-2" + ".png");
			GameObject.Find("Sap2Tcp2Share").SendMessage("share");
		}
		if(type == 3) {
			snsLinkTwitter(DataCode.TWITTER_MESSAGE3, "");
		}
		if(type == 4) {
			snsLinkTwitter(DataCode.TWITTER_MESSAGE4, "");
		}
	}

	/// <summary>
	/// An empty texture_str selects the text-only overload, and a single space is passed as the
	/// second argument.
	/// </summary>
	public void snsLinkTwitter(string str, string texture_str) {
		if(texture_str == "") {
			SocialConnector.Share(str, " ");
		}else {
			SocialConnector.Share(str, " ", texture_str);
		}
	}


	public void initRectangle() {
		rectangle_type = RECTANGLE_TYPE_NORMAL;
		rectangle_timer  = 0;
	}

	/// <summary>
	/// COUNT_TRAP decrements trap_counts[index] and shows a trap only when the count reaches zero
	/// or below, then reloads it from DataCode.TRAP_COUNTn. With TRAP_COUNT2 = 3, the first call
	/// for index 2 is a trap, the next two are normal and the fourth is a trap. An index outside 0
	/// to 4 throws before the switch.
	/// </summary>
	public void showRectangle(int trap_type, float trap_time, int index) {

		if(trap_type == RECTANGLE_TYPE_COUNT_TRAP) {

			trap_counts[index] -= 1;
			if(trap_counts[index] <= 0) {

				switch(index) {
					case 0:
						trap_counts[index] = DataCode.TRAP_COUNT0;
						break;
					case 1:
						trap_counts[index] = DataCode.TRAP_COUNT1;
						break;
					case 2:
						trap_counts[index] = DataCode.TRAP_COUNT2;
						break;
					case 3:
						trap_counts[index] = DataCode.TRAP_COUNT3;
						break;
					case 4:
						trap_counts[index] = DataCode.TRAP_COUNT4;
						break;
				}

				rectangle_type = RECTANGLE_TYPE_TRAP;
				rectangle_timer  = trap_time;
			}else {
				rectangle_type = RECTANGLE_TYPE_NORMAL;
				rectangle_timer  = 0.1f;
			}
		} else if(trap_type == RECTANGLE_TYPE_NORMAL) {
			rectangle_type = RECTANGLE_TYPE_NORMAL;
			rectangle_timer  = 0.1f;
		} else if(trap_type == RECTANGLE_TYPE_TRAP) {
			rectangle_type = RECTANGLE_TYPE_TRAP;
			rectangle_timer  = trap_time;
			
		}

		// With OFF_TRAP set to 1, a resolved trap shows an interstitial instead. initRectangle
		// zeroes the timer, so no overlay follows.
		if(DataCode.OFF_TRAP == 1) {
			if(rectangle_type == RECTANGLE_TYPE_TRAP) {

				initRectangle();
				GameObject.Find("AdMobInterstitialCode").SendMessage("ShowInterstitial");
				interstitial_load = false;

			}
		}
		// On devices whose model name contains iPad, the result is always forced to a normal
		// rectangle after 0.1 s, which overrides the OFF_TRAP reset, and runRectangle then shows
		// nothing.
		if(SystemInfo.deviceModel.Contains("iPad")) {
			Debug.Log("#########:yes iPad");

			rectangle_type = RECTANGLE_TYPE_NORMAL;
			rectangle_timer  = 0.1f;

		}else {
			Debug.Log("#########:no iPad");
		}
	}

	public int checkTypeRectangle() {
		return rectangle_type;
	}

	/// <summary>
	/// Counts rectangle_timer down. On the frame it reaches zero the overlay is shown on non-iPad
	/// devices, and the timer is held at exactly 0 so the countdown stops.
	/// </summary>
	public bool runRectangle() {

		if(rectangle_timer != 0) {
			rectangle_timer -= Time.deltaTime;
			if(rectangle_timer <= 0) {
				rectangle_timer = 0;

				if(SystemInfo.deviceModel.Contains("iPad")) {
					Debug.Log("#########:yes iPad");

				}else {
					Debug.Log("#########:no iPad");

					if(rectangle_type == RECTANGLE_TYPE_NORMAL) {
						objectRectangleNormalBase.SetActive(true);
						GameObject.Find("AdMobBannerCode").SendMessage("HideBanner");
						GameObject.Find("AdMobMediumRectangleCode").SendMessage("ShowMediumRectangle", 0);
					}
					if(rectangle_type == RECTANGLE_TYPE_TRAP) {

						// The offset uses the rectangle_v_type chosen by the last hideRectangle,
						// or 0 before any hide.
						float ngy = rectangle_v_array[rectangle_v_type];
						Vector3 ngv = objectRectangleTrapBase.transform.FindChild("base/ad").transform.localPosition;
						ngv.y = ngy;
						objectRectangleTrapBase.transform.FindChild("base/ad").transform.localPosition = ngv;

						objectRectangleTrapBase.SetActive(true);
						GameObject.Find("AdMobBannerCode").SendMessage("HideBanner");
						GameObject.Find("AdMobMediumRectangleCode").SendMessage("HideMediumRectangle", 0);
						GameObject.Find("AdMobMediumRectangleCode").SendMessage("ShowMediumRectangle", 1);

					}
				}
			}
		}

		return rectangle_timer != 0;
	}

	/// <summary>
	/// Hides both overlays, restores the banner and hides both medium-rectangle slots. It then
	/// rebuilds slot 0 and slot 1 with a fresh v type, so the next trap uses the new offset. The
	/// type and timer reset at the end applies on all devices.
	/// </summary>
	public void hideRectangle() {
		if(SystemInfo.deviceModel.Contains("iPad")) {
			Debug.Log("#########:yes iPad");

		}else {
			Debug.Log("#########:no iPad");

			objectRectangleTrapBase.SetActive(false);
			objectRectangleNormalBase.SetActive(false);

			GameObject.Find("AdMobBannerCode").SendMessage("ShowBanner");

			GameObject.Find("AdMobMediumRectangleCode").SendMessage("HideMediumRectangle", 0);
			GameObject.Find("AdMobMediumRectangleCode").SendMessage("HideMediumRectangle", 1);

			if(rectangle_type == RECTANGLE_TYPE_NORMAL) {
				GameObject.Find("AdMobMediumRectangleCode").SendMessage("DestroyMediumRectangle", 0);

				GameObject.Find("AdMobMediumRectangleCode").SendMessage("SetMediumRectangle", 0);
				GameObject.Find("AdMobMediumRectangleCode").SendMessage("DestroyMediumRectangle", 1);

				// Random.Range with ints excludes the upper bound, giving 0 to 5, which matches
				// the six entries of rectangle_v_array.
				rectangle_v_type = Random.Range(0, 6);
				GameObject.Find("AdMobMediumRectangleCode").SendMessage("SetVType", rectangle_v_type);
				GameObject.Find("AdMobMediumRectangleCode").SendMessage("SetMediumRectangle", 1);
			}
			if(rectangle_type == RECTANGLE_TYPE_TRAP) {
				GameObject.Find("AdMobMediumRectangleCode").SendMessage("DestroyMediumRectangle", 0);
				GameObject.Find("AdMobMediumRectangleCode").SendMessage("SetMediumRectangle", 0);
				GameObject.Find("AdMobMediumRectangleCode").SendMessage("DestroyMediumRectangle", 1);


				rectangle_v_type = Random.Range(0, 6);
				GameObject.Find("AdMobMediumRectangleCode").SendMessage("SetVType", rectangle_v_type);
				GameObject.Find("AdMobMediumRectangleCode").SendMessage("SetMediumRectangle", 1);
			}
		}

		rectangle_type  = RECTANGLE_TYPE_NORMAL;
		rectangle_timer = 0;
	}

	/// <summary>
	/// The count is incremented and saved before the event is sent, so the number reported is the
	/// stored one.
	/// </summary>
	public void firebaseLaunch() {
		firebase_launch_count++;
		saveFirebaseData();
		// The event is a comma-separated string whose last field is the launch count.
		GameObject.Find("FirebaseAnalyticsCode").SendMessage("AnalyticsSend", "起動,起動," + firebase_launch_count);
	}

	public void firebaseClear(int stage) {
		GameObject.Find("FirebaseAnalyticsCode").SendMessage("AnalyticsSend", "達成ステージ,達成ステージ," + stage);
	}

	public void firebasePlayStage(int stage) {
		GameObject.Find("FirebaseAnalyticsCode").SendMessage("AnalyticsSend", "プレイ問題" + stage + ",プレイ問題," + stage);
	}

	/// <summary>
	/// Fires once. When all 50 data_clear entries equal 2, the retention message is sent and
	/// data_retention becomes 1; with 49 of 50, nothing happens. The flag only persists after a
	/// later saveData.
	/// </summary>
	public void checkAndSendRetention() {
		int i = 0;
		int count = 0;
		int maxClear = 50;
		if(data_retention == 0) {
			for(i = 0 ; i < maxClear ; i++) {
				if(data_clear[i] == 2) {
					count++;
				}
			}
			if(count == maxClear) {
				GameObject.Find("IgaworksAndroidInit").SendMessage("retention");
				Debug.Log("########## Retention:50clear ########## from Android...");
				data_retention = 1;
			}
		}
	}
	/// <summary>
	/// Marks every stage 2 so the next checkAndSendRetention fires if data_retention is still 0.
	/// Nothing is saved here.
	/// </summary>
	public void debugSetRetentionData() {
		int i = 0;
		for(i = 0 ; i < 50 ; i++) {
			data_clear[i]   = 2;
		}
		Debug.Log("########## all clear! ##########");
	}
}
