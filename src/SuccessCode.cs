/*
 * Runs the correct-answer screen, state 7000. init marks the selected stage cleared, unlocks the
 * next one, reports the clear and saves. It then shows the answer sprite and title, and shows the
 * next button unless this is the last stage. process handles share, next stage and back to title.
 * The next-stage path bumps stage_selected and reopens the play screen.
 */
using UnityEngine;

/// <summary>
/// 正解ファイル
/// </summary>
[System.Serializable]
public class SuccessCode : MonoBehaviour {


	//----------
	// メインプロセスコード
	//----------
	[System.NonSerialized] public static MainProcessCode mainProcessCode;


	//----------
	// オブジェクト
	//----------
	[System.NonSerialized] public static GameObject objectSuccessBase;


	//----------
	// 初期化
	//----------
	public virtual void  Start (){
		mainProcessCode = (MainProcessCode)GameObject.Find("System/MainProcessCode").GetComponent(typeof(MainProcessCode));
	}


	//----------
	// 初期化
	//----------
	public virtual void  init (){
		int stage = MainProcessCode.stage_selected;

		mainProcessCode.destroyAll();

		MainProcessCode.main_state = 7000;
		MainProcessCode.sub_state = 0;
		MainProcessCode.wait_timer = 0;

		objectSuccessBase = Instantiate(Resources.Load("Prefabs/prefabSuccessBase", typeof(GameObject))) as GameObject;

		SoundCode.playSE(1, false);

		// The stage is cleared (2) and a locked next stage opened (1).
		MainProcessCode.data_clear[stage] = 2;
		// Only a locked stage (0) is raised to open (1), so one already cleared keeps its 2. For
		// stage index 49 the bound check fails and nothing is opened.
		if(stage + 1 < 50 && MainProcessCode.data_clear[stage + 1] == 0){
			MainProcessCode.data_clear[stage + 1] = 1;
		}

		// The analytics call gets a 1-based number: clearing index 4 reports 5.
		mainProcessCode.firebaseClear(stage + 1);
		mainProcessCode.checkAndSendRetention();
		// Saving after the data_clear changes is what makes the clear and the unlock survive a
		// relaunch.
		mainProcessCode.saveData();

		setStatus();
	}


	//----------
	// ステータス表示
	//----------
	public virtual void  setStatus (){
		((SpriteRenderer)objectSuccessBase.transform.FindChild("anim/base/image").GetComponent(typeof(SpriteRenderer))).sprite = mainProcessCode.spriteA[DataCode.getData_ANS_IMG_ID(MainProcessCode.stage_selected)];
		((TextMesh)objectSuccessBase.transform.FindChild("anim/base/text_title").GetComponent(typeof(TextMesh))).text = DataCode.getData_STAGE_NAME(MainProcessCode.stage_selected);
		// The next button is hidden only on index 49, the same bound that process checks before
		// accepting 20000018.
		objectSuccessBase.transform.FindChild("anim/base/INPUT_BUTTON_NEXT").gameObject.SetActive(MainProcessCode.stage_selected + 1 < 50);
	}


	//----------
	// 削除
	//----------
	public virtual void  destroy (){
		Destroy(objectSuccessBase);
		objectSuccessBase = null;
		Resources.UnloadAsset(objectSuccessBase);
	}


	//----------
	// プロセス
	//----------
	public virtual void  process (){

		if(mainProcessCode.checkInput(20000006)){
			SoundCode.playSE(0, true);

			mainProcessCode.shareCall(2, MainProcessCode.stage_selected);
		}

		// The last stage has no next one.
		if(mainProcessCode.checkInput(20000018) && MainProcessCode.stage_selected + 1 < 50){
			SoundCode.playSE(0, true);

			// The index is raised before the report, so leaving index 4 reports stage 6. State
			// 5000 then builds the play screen for the new stage.
			MainProcessCode.stage_selected++;
			mainProcessCode.firebasePlayStage(MainProcessCode.stage_selected + 1);
			mainProcessCode.setChangeState(5000, 0);
		}

		// Back at the title, the review prompt shows while the game is not reviewed.
		if(mainProcessCode.checkInput(20000017)){
			SoundCode.playSE(0, true);

			// Type 0 marks a prompt raised on the way back to the title. PlayCode uses type 1 for
			// the hint prompt.
			if(MainProcessCode.data_is_review == 0){
				MainProcessCode.show_review = true;
				MainProcessCode.show_review_type = 0;
			}
			mainProcessCode.setChangeState(2000, 0);
		}
	}
}
