/*
 * Runs the quiz screen, state 5000. init tears down the previous screen through destroyAll and
 * resets the state counters. It then builds the play prefab and shows the stage's question sprite
 * and title, with the hint hidden. process is polled with input codes. The three answer buttons
 * lead to 7000 on a right answer or 6000 on a wrong one. Other codes share, open the hint or
 * return to 3000. The hint goes through openHint2, which records and saves a stage's first
 * opening.
 */
using UnityEngine;

/// <summary>
/// プレイファイル
/// </summary>
[System.Serializable]
public class PlayCode : MonoBehaviour {


	//----------
	// メインプロセスコード
	//----------
	[System.NonSerialized] public static MainProcessCode mainProcessCode;


	//----------
	// オブジェクト
	//----------
	[System.NonSerialized] public static GameObject objectPlayBase;


	//----------
	// 初期化
	//----------
	public virtual void  Start (){
		// The lookup goes by scene path. init and process both use mainProcessCode, so Start has
		// to have run first; Host runs it on the first frame.
		mainProcessCode = (MainProcessCode)GameObject.Find("System/MainProcessCode").GetComponent(typeof(MainProcessCode));
	}


	//----------
	// 初期化
	//----------
	public virtual void  init (){
		mainProcessCode.destroyAll();

		MainProcessCode.main_state = 5000;
		MainProcessCode.sub_state = 0;
		MainProcessCode.wait_timer = 0;

		objectPlayBase = Instantiate(Resources.Load("Prefabs/prefabPlayBase", typeof(GameObject))) as GameObject;

		setStatus();
	}


	//----------
	// ステータス表示
	//----------
	public virtual void  setStatus (){
		((SpriteRenderer)objectPlayBase.transform.FindChild("anim/base/image").GetComponent(typeof(SpriteRenderer))).sprite = mainProcessCode.spriteQ[DataCode.getData_QUEST_IMG_ID(MainProcessCode.stage_selected)];
		((TextMesh)objectPlayBase.transform.FindChild("anim/base/text_title").GetComponent(typeof(TextMesh))).text = DataCode.getData_STAGE_NAME(MainProcessCode.stage_selected);
		// The hint text stays hidden until openHint2 fills it and turns it on.
		objectPlayBase.transform.FindChild("anim/base/text_hint").gameObject.SetActive(false);
	}


	//----------
	// 削除
	//----------
	public virtual void  destroy (){
		Destroy(objectPlayBase);
		objectPlayBase = null;
		Resources.UnloadAsset(objectPlayBase);
	}


	//----------
	// ヒント表示（初めて開いたヒントは数えて保存）
	//----------
	public virtual void  openHint2 (){
		int stage = MainProcessCode.stage_selected;

		// Only the first opening of a stage counts and is saved, so data_hint_count ends up as the
		// number of distinct stages whose hint was opened.
		if(MainProcessCode.data_hint[stage] == 0){
			MainProcessCode.data_hint[stage] = 1;
			MainProcessCode.data_hint_count++;
			mainProcessCode.saveData();
		}

		((TextMesh)objectPlayBase.transform.FindChild("anim/base/text_hint").GetComponent(typeof(TextMesh))).text = DataCode.getData_HINT(stage);
		objectPlayBase.transform.FindChild("anim/base/text_hint").gameObject.SetActive(true);
	}


	//----------
	// プロセス
	//----------
	public virtual void  process (){
		int i;
		int result = MainProcessCode.RESULT_NULL;

		// The three answer buttons, 20000007 to 20000009, are judged against the stage's data.
		for(i = 0; i < 3; i++){
			// All three buttons are checked, and a later match overwrites result. Example: stage 0
			// has answer 1, so 20000008 leads to success and 20000007 to a miss.
			if(mainProcessCode.checkInput(20000007 + i)){
				result = (i == DataCode.getData_ANSWER(MainProcessCode.stage_selected)) ? MainProcessCode.RESULT_SUCCESS : MainProcessCode.RESULT_MISS;
			}
		}

		// The two branches are exclusive because result holds only one value at a time.
		if(result == MainProcessCode.RESULT_SUCCESS){
			mainProcessCode.setChangeState(7000, 0);
		}

		if(result == MainProcessCode.RESULT_MISS){
			mainProcessCode.setChangeState(6000, 0);
		}

		if(mainProcessCode.checkInput(20000006)){
			SoundCode.playSE(0, true);

			// Share type 0 is used on this screen. SuccessCode passes type 2 for the same button
			// code.
			mainProcessCode.shareCall(0, MainProcessCode.stage_selected);
		}

		// A hint opened before shows at once. Else the review prompt opens it while the game is not
		// reviewed, and the movie ad's reward once it is; the sound is off while the movie plays.
		if(mainProcessCode.checkInput(20000011)){
			SoundCode.playSE(0, true);

			// data_hint holds 1 once openHint2 has run for this stage, so a hint seen before is
			// shown again without any prompt.
			if(MainProcessCode.data_hint[MainProcessCode.stage_selected] == 1){
				openHint2();
			}else if(MainProcessCode.data_is_review == 0){
				MainProcessCode.show_review = true;
				MainProcessCode.show_review_type = 1;
				mainProcessCode.showReview(true);
			}else{
				SoundCode.setBGMVolume(0);
				SoundCode.setSEVolume(0);
				ADGenerationMovieCode.showMovie();
			}
		}

		if(mainProcessCode.checkInput(20000014)){
			SoundCode.playSE(0, true);

			mainProcessCode.setChangeState(3000, 0);
		}
	}
}
