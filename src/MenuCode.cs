/*
 * Builds a stage select grid of 50 cells and reacts to its input. Start caches the MainProcessCode
 * component in a static that init and process rely on, so Start must run first. init clears the
 * previous screen, loads the menu base and has setStatus create the cells. process then blinks
 * marks on open stages, and either goes back to state 2000 or starts a picked, unlocked stage in
 * state 5000.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// メニューファイル
/// </summary>
[System.Serializable]
public partial class MenuCode : MonoBehaviour {


	//----------
	// メインプロセスコード
	//----------
	[System.NonSerialized] public static MainProcessCode mainProcessCode;



	//----------
	// オブジェクト
	//----------
	public GameObject prefabCellBase;

	[System.NonSerialized] public static GameObject[] objectCellBase = new GameObject[50];
	[System.NonSerialized] public static GameObject objectMenuBase;



	//----------
	// カウンター
	//----------
	[System.NonSerialized] public static int counter;
	[System.NonSerialized] public static float counter_timer;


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
		mainProcessCode.destroyAll();

		MainProcessCode.main_state = 3000;
		MainProcessCode.sub_state = 0;
		MainProcessCode.wait_timer = 0;


		objectMenuBase = Instantiate(Resources.Load("Prefabs/prefabMenuBase", typeof(GameObject))) as GameObject;



		counter = 0;
		// The first blink tick comes 0.2 seconds after init, and with counter at 0 the new marks
		// start hidden.
		counter_timer = 0.2f;

		setStatus();

	}


	//----------
	// 削除
	//----------
	public virtual void  destroy (){
		int i;

		Destroy(objectMenuBase);
		objectMenuBase = null;
		Resources.UnloadAsset(objectMenuBase);

		for(i = 0; i < 50; i++){
			Destroy(objectCellBase[i]);
			objectCellBase[i] = null;
			Resources.UnloadAsset(objectCellBase[i]);
		}
	}


	//----------
	// ステータス表示（data_clear: 0 ロック、1 オープン、2 クリア）
	//----------
	public virtual void  setStatus (){
		int i;

		for(i = 0; i < 50; i++){
			// The click listener captures this per-iteration copy; capturing i, which is declared
			// outside the loop, would make every button report 50.
			int stage = i;

			objectCellBase[i] = Instantiate(prefabCellBase) as GameObject;
			// Cells sit in five columns 1.2 apart; index 7 lands in column 2, row 1, at x 0.0 and
			// y 2.8, and the last row sits at y -6.8.
			objectCellBase[i].transform.localPosition = new Vector3((i % 5) * 1.2f - 2.4f, 4.0f - (i / 5) * 1.2f, 0);
			((TextMesh)objectCellBase[i].transform.FindChild("anim/base/text").GetComponent(typeof(TextMesh))).text = "" + (i + 1);
			objectCellBase[i].transform.FindChild("anim/base/lock").gameObject.SetActive(MainProcessCode.data_clear[i] == 0);
			objectCellBase[i].transform.FindChild("anim/base/open").gameObject.SetActive(MainProcessCode.data_clear[i] == 1);
			objectCellBase[i].transform.FindChild("anim/base/clear").gameObject.SetActive(MainProcessCode.data_clear[i] == 2);
			((Button)objectCellBase[i].GetComponent(typeof(Button))).onClick.AddListener(() => { MainProcessCode.ui_button_input_status = stage; });
		}
	}


	//----------
	// プロセス
	//----------
	public virtual void  process (){
		int i;

		// At each tick of the counter the new mark of the open stages blinks.
		counter_timer -= Time.deltaTime;
		// Every 0.2 seconds counter steps, and the new mark shows only on open stages at odd
		// counts, so it is on for 0.2 seconds and off for 0.2.
		if(counter_timer <= 0){
			counter_timer = 0.2f;
			counter++;
			for(i = 0; i < 50; i++){
				objectCellBase[i].transform.FindChild("anim/base/new").gameObject.SetActive(MainProcessCode.data_clear[i] == 1 && counter % 2 == 1);
			}
		}

		if(mainProcessCode.checkInput(20000017)){
			SoundCode.playSE(0, true);

			mainProcessCode.setChangeState(2000, 0);
		}

		// A picked stage is played unless it is locked.
		i = mainProcessCode.checkUIButtonInput();
		// -1 means no cell was clicked, and locked stages are ignored; the index is stored
		// zero-based while firebasePlayStage gets the one-based number.
		if(i != -1 && MainProcessCode.data_clear[i] != 0){
			SoundCode.playSE(0, true);

			MainProcessCode.stage_selected = i;
			mainProcessCode.firebasePlayStage(i + 1);
			mainProcessCode.setChangeState(5000, 0);
		}
	}


	//----------
	// メイン
	//----------
	public virtual void  Main (){
	}
}
