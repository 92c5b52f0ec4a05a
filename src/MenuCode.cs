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
		// Cached once in Start, so init and destroy rely on the MainProcessCode object existing
		// under System before this screen is used.
		mainProcessCode = (MainProcessCode)GameObject.Find("System/MainProcessCode").GetComponent(typeof(MainProcessCode));
	}


	//----------
	// 初期化
	//----------
	public virtual void  init (){
		// Clear whatever screen was up before building the menu; this must come before the menu
		// prefab is created.
		mainProcessCode.destroyAll();

		// 3000 is the state value that marks the menu screen.
		MainProcessCode.main_state = 3000;
		MainProcessCode.sub_state = 0;
		MainProcessCode.wait_timer = 0;


		objectMenuBase = Instantiate(Resources.Load("Prefabs/prefabMenuBase", typeof(GameObject))) as GameObject;



		counter = 0;
		// The counter starts at zero, with its first tick 0.2 seconds away.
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

		// Goes over all 50 slots, whether or not a cell was ever placed in them.
		for(i = 0; i < 50; i++){
			Destroy(objectCellBase[i]);
			objectCellBase[i] = null;
			Resources.UnloadAsset(objectCellBase[i]);
		}
	}


	//----------
	// メイン
	//----------
	public virtual void  Main (){
	}
}
