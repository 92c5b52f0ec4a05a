/*
 * Runs the screen shown after a miss, made of a base screen and a chain of popups driven by four
 * static flags. init clears the previous screen, activates all four popup objects and opens the
 * first one. process checks the flags in a fixed order, so only the first set flag gets input, and
 * the base screen is handled only when none is set. From the base a player can go back, share,
 * replay the selected stage, or confirm a question round; each answer shows a follow-up popup
 * until qa_count reaches DataCode.QA_USE_MAX, which moves to state 7000.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ミスファイル
/// </summary>
[System.Serializable]
public class MissCode : MonoBehaviour {


	//----------
	// メインプロセスコード
	//----------
	[System.NonSerialized] public static MainProcessCode mainProcessCode;

	//----------
	// 通信コード
	//----------
	[System.NonSerialized] public static ConnectionCode connectionCode;


	//----------
	// オブジェクト
	//----------
	[System.NonSerialized] public static GameObject objectMissBase;
	/// <summary>
	/// Each flag marks one open popup; the code clears one flag before setting the next, so at most
	/// one is set at a time.
	/// </summary>
	[System.NonSerialized] public static bool popupShow;
	[System.NonSerialized] public static bool popupAnswerCheck;
	[System.NonSerialized] public static bool popupQA;
	[System.NonSerialized] public static bool popupQANext;
	/// <summary>
	/// qa_count counts questions answered in the current round, and qa_select holds the last
	/// answer: 0 for the yes input and 1 for the no input.
	/// </summary>
	[System.NonSerialized] public static int qa_count;
	[System.NonSerialized] public static int qa_select;


	//----------
	// 初期化
	//----------
	public virtual void  Start (){
		mainProcessCode = (MainProcessCode)GameObject.Find("System/MainProcessCode").GetComponent(typeof(MainProcessCode));
		connectionCode = (ConnectionCode)GameObject.Find("System/ConnectionCode").GetComponent(typeof(ConnectionCode));
	}


	//----------
	// 初期化
	//----------
	public virtual void  init (){
		mainProcessCode.destroyAll();

		MainProcessCode.main_state = 6000;
		MainProcessCode.sub_state = 0;
		MainProcessCode.wait_timer = 0;


		objectMissBase = Instantiate(Resources.Load("Prefabs/prefabMissBase", typeof(GameObject))) as GameObject;

		// All four popup objects are switched on once here; afterwards only the flags and
		// setAnimation calls mark which one is open.
		objectMissBase.transform.FindChild("popupShow").gameObject.SetActive(true);
		objectMissBase.transform.FindChild("popupAnswerCheck").gameObject.SetActive(true);
		objectMissBase.transform.FindChild("popupQA").gameObject.SetActive(true);
		objectMissBase.transform.FindChild("popupQANext").gameObject.SetActive(true);


		// These statics outlive earlier visits to this screen, so they are cleared before
		// popupShow is opened.
		popupShow = false;
		popupAnswerCheck = false;
		popupQA = false;
		popupQANext = false;


		SoundCode.playSE(3, false);
		popupShow = true;
		mainProcessCode.setAnimation((Animation)objectMissBase.transform.FindChild("popupShow/anim").GetComponent(typeof(Animation)), "popup_moment_in");
		mainProcessCode.initRectangle();
		// The first popup opens with the count-trap rectangle using TRAP_TIME0; closing it in
		// process switches the rectangle back to the normal type.
		mainProcessCode.showRectangle(MainProcessCode.RECTANGLE_TYPE_COUNT_TRAP, DataCode.TRAP_TIME0, 0);

		setStatus();
	}


	//----------
	// ステータス表示
	//----------
	public virtual void  setStatus (){
		objectMissBase.transform.FindChild("anim/base/INPUT_BUTTON_ANSWER").gameObject.SetActive(true);
	}


	//----------
	// QA表示
	//----------
	public virtual void  setStatusPopupQA (){
		int i;

		((TextMesh)objectMissBase.transform.FindChild("popupQA/anim/base/text_count").GetComponent(typeof(TextMesh))).text = (qa_count+1) + "/" + DataCode.QA_USE_MAX;

		// Random.Range with ints leaves out the upper bound, so the index is 0 to 359; it goes to
		// setQA before the question and answer strings are read from DataCode.
		i = Random.Range(0,360);
		ConnectionCode.setQA(i);
		((Text)objectMissBase.transform.FindChild("popupQA/anim/base/Canvas/Text").GetComponent(typeof(Text))).text = DataCode.DATA_QA_MES;
		((TextMesh)objectMissBase.transform.FindChild("popupQA/anim/base/text_yes").GetComponent(typeof(TextMesh))).text = DataCode.DATA_QA_YES;
		((TextMesh)objectMissBase.transform.FindChild("popupQA/anim/base/text_no").GetComponent(typeof(TextMesh))).text = DataCode.DATA_QA_NO;
	}


	//----------
	// QA次表示
	//----------
	public virtual void  setStatusPopupQANext (){
		// Echoes the answer just given, using the same yes and no strings that the question popup
		// showed.
		if(qa_select == 0){
			((TextMesh)objectMissBase.transform.FindChild("popupQANext/anim/base/text").GetComponent(typeof(TextMesh))).text = DataCode.DATA_QA_YES;
		}

		if(qa_select == 1){
			((TextMesh)objectMissBase.transform.FindChild("popupQANext/anim/base/text").GetComponent(typeof(TextMesh))).text = DataCode.DATA_QA_NO;
		}


		// qa_count has already been raised when this runs, so the answer that brings it to
		// QA_USE_MAX shows the END button and thanks; with a limit of 3, the third answer does.
		if(qa_count >= DataCode.QA_USE_MAX){
			objectMissBase.transform.FindChild("popupQANext/anim/base/INPUT_BUTTON_NEXT").gameObject.SetActive(false);
			objectMissBase.transform.FindChild("popupQANext/anim/base/INPUT_BUTTON_END").gameObject.SetActive(true);
			((TextMesh)objectMissBase.transform.FindChild("popupQANext/anim/base/text_sub").GetComponent(typeof(TextMesh))).text = "アンケートにご協力頂き\nありがとうございました！";
		}else{
			objectMissBase.transform.FindChild("popupQANext/anim/base/INPUT_BUTTON_NEXT").gameObject.SetActive(true);
			objectMissBase.transform.FindChild("popupQANext/anim/base/INPUT_BUTTON_END").gameObject.SetActive(false);
			((TextMesh)objectMissBase.transform.FindChild("popupQANext/anim/base/text_sub").GetComponent(typeof(TextMesh))).text = "次の質問をお答えください！";
		}


		// The interstitial is destroyed and reloaded only while interstitial_load is false, and
		// setting the flag here stops later calls from reloading it.
		if(!MainProcessCode.interstitial_load){
			GameObject.Find("AdMobInterstitialCode").SendMessage("DestroyInterstitial");
			GameObject.Find("AdMobInterstitialCode").SendMessage("LoadInterstitial");
			MainProcessCode.interstitial_load = true;
		}
	}


	//----------
	// 削除
	//----------
	public virtual void  destroy (){
		Destroy(objectMissBase);
		objectMissBase = null;
		Resources.UnloadAsset(objectMissBase);
	}


	//----------
	// プロセス
	//----------
	public virtual void  process (){
		if(popupShow){

			if(mainProcessCode.checkInput(20000004) || mainProcessCode.checkInput(20000005)){
				SoundCode.playSE(0, true);
				popupShow = false;
				mainProcessCode.setAnimation((Animation)objectMissBase.transform.FindChild("popupShow/anim").GetComponent(typeof(Animation)), "popup_moment_out");
				mainProcessCode.showRectangle(MainProcessCode.RECTANGLE_TYPE_NORMAL, 0, 0);

				// Each dismissal of the first popup lowers the shared counter. At zero or below it
				// is reset to INTERSTITIAL_COUNT0 and an interstitial is shown, so with a reset
				// value of 3, an ad follows every third dismissal.
				MainProcessCode.interstitial_counts[0] = MainProcessCode.interstitial_counts[0] - 1;
				if(MainProcessCode.interstitial_counts[0] <= 0){
					MainProcessCode.interstitial_counts[0] = DataCode.INTERSTITIAL_COUNT0;
					GameObject.Find("AdMobInterstitialCode").SendMessage("ShowInterstitial");
				}
			}
		}else if(popupAnswerCheck){

			if(mainProcessCode.checkInput(20000015)){
				SoundCode.playSE(0, true);
				popupAnswerCheck = false;
				mainProcessCode.setAnimation((Animation)objectMissBase.transform.FindChild("popupAnswerCheck/anim").GetComponent(typeof(Animation)), "popup_out");

				// Confirming always begins a new round, so the first question shows a count of 1.
				qa_count = 0;
				qa_select = 0;

				setStatusPopupQA();
				popupQA = true;
				mainProcessCode.setAnimation((Animation)objectMissBase.transform.FindChild("popupQA/anim").GetComponent(typeof(Animation)), "popup_in");
				mainProcessCode.initRectangle();
				mainProcessCode.showRectangle(MainProcessCode.RECTANGLE_TYPE_NORMAL, 0, 1);
			}

			if(mainProcessCode.checkInput(20000005)){
				SoundCode.playSE(0, true);
				popupAnswerCheck = false;
				mainProcessCode.setAnimation((Animation)objectMissBase.transform.FindChild("popupAnswerCheck/anim").GetComponent(typeof(Animation)), "popup_out");
				mainProcessCode.showRectangle(MainProcessCode.RECTANGLE_TYPE_NORMAL, 0, 0);
			}
		}else if(popupQA){

			// The yes and no inputs differ only in the qa_select value they record; both count the
			// answer and open the follow-up popup with the count-trap rectangle and TRAP_TIME1.
			if(mainProcessCode.checkInput(20000015)){
				SoundCode.playSE(2, true);
				qa_count++;
				qa_select = 0;

				popupQA = false;
				mainProcessCode.setAnimation((Animation)objectMissBase.transform.FindChild("popupQA/anim").GetComponent(typeof(Animation)), "popup_moment_out");
				setStatusPopupQANext();
				popupQANext = true;
				mainProcessCode.setAnimation((Animation)objectMissBase.transform.FindChild("popupQANext/anim").GetComponent(typeof(Animation)), "popup_moment_in");
				mainProcessCode.initRectangle();
				mainProcessCode.showRectangle(MainProcessCode.RECTANGLE_TYPE_COUNT_TRAP, DataCode.TRAP_TIME1, 1);
			}

			if(mainProcessCode.checkInput(20000016)){
				SoundCode.playSE(2, true);
				qa_count++;
				qa_select = 1;

				popupQA = false;
				mainProcessCode.setAnimation((Animation)objectMissBase.transform.FindChild("popupQA/anim").GetComponent(typeof(Animation)), "popup_moment_out");
				setStatusPopupQANext();
				popupQANext = true;
				mainProcessCode.setAnimation((Animation)objectMissBase.transform.FindChild("popupQANext/anim").GetComponent(typeof(Animation)), "popup_moment_in");
				mainProcessCode.initRectangle();
				mainProcessCode.showRectangle(MainProcessCode.RECTANGLE_TYPE_COUNT_TRAP, DataCode.TRAP_TIME1, 1);
			}
		}else if(popupQANext){

			if(mainProcessCode.checkInput(20000013) || mainProcessCode.checkInput(20000020)){
				// A full round closes the popup and moves to state 7000 with sub-state 1.
				// Otherwise a new random question is shown, labelled one above the answers so far.
				if(qa_count >= DataCode.QA_USE_MAX){
					popupQANext = false;
					mainProcessCode.setAnimation((Animation)objectMissBase.transform.FindChild("popupQANext/anim").GetComponent(typeof(Animation)), "popup_out");
					mainProcessCode.hideRectangle();

					mainProcessCode.setChangeState(7000, 1);
				}else{
					popupQANext = false;
					mainProcessCode.setAnimation((Animation)objectMissBase.transform.FindChild("popupQANext/anim").GetComponent(typeof(Animation)), "popup_moment_out");
					setStatusPopupQA();

					popupQA = true;
					mainProcessCode.setAnimation((Animation)objectMissBase.transform.FindChild("popupQA/anim").GetComponent(typeof(Animation)), "popup_moment_in");
					mainProcessCode.initRectangle();
					mainProcessCode.showRectangle(MainProcessCode.RECTANGLE_TYPE_NORMAL, 0, 1);
				}
			}
		}else{

			// Reached only with no popup open; 20000017 and 20000010 lead to the same states 2000
			// and 5000 as the stage select screen, and a replay reuses stage_selected, passing the
			// one-based number to firebasePlayStage.
			if(mainProcessCode.checkInput(20000017)){
				SoundCode.playSE(0, true);

				mainProcessCode.hideRectangle();
				mainProcessCode.setChangeState(2000, 0);
			}

			if(mainProcessCode.checkInput(20000006)){
				SoundCode.playSE(0, true);

				mainProcessCode.shareCall(1, MainProcessCode.stage_selected);
			}

			if(mainProcessCode.checkInput(20000010)){
				SoundCode.playSE(0, true);

				mainProcessCode.hideRectangle();
				mainProcessCode.firebasePlayStage(MainProcessCode.stage_selected+1);
				mainProcessCode.setChangeState(5000, 0);
			}

			if(mainProcessCode.checkInput(20000012)){
				SoundCode.playSE(0, true);
				popupAnswerCheck = true;
				mainProcessCode.setAnimation((Animation)objectMissBase.transform.FindChild("popupAnswerCheck/anim").GetComponent(typeof(Animation)), "popup_in");
				mainProcessCode.hideRectangle();
			}
		}

	}
		

	//----------
	// メイン
	//----------
	public virtual void  Main (){
	}
}
