/*
 * Runs the loading screen, state 1000. init resets the state counters, builds the loading prefab
 * and calls firebaseLaunch. process asks for state 2000 the first time it runs, so this screen
 * moves on to the title at once.
 */
using UnityEngine;

/// <summary>
/// リソースファイル（起動時の読込画面）
/// </summary>
[System.Serializable]
public class ResourceCode : MonoBehaviour {


	//----------
	// メインプロセスコード
	//----------
	[System.NonSerialized] public static MainProcessCode mainProcessCode;


	//----------
	// オブジェクト
	//----------
	[System.NonSerialized] public static GameObject objectResourceBase;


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

		// The sub state and wait timer are reset along with the main state, so the new screen
		// begins at its first step.
		MainProcessCode.main_state = 1000;
		MainProcessCode.sub_state = 0;
		MainProcessCode.wait_timer = 0;

		objectResourceBase = Instantiate(Resources.Load("Prefabs/prefabResourceBase", typeof(GameObject))) as GameObject;

		mainProcessCode.firebaseLaunch();
	}


	//----------
	// 削除
	//----------
	public virtual void  destroy (){
		Destroy(objectResourceBase);
		objectResourceBase = null;
		Resources.UnloadAsset(objectResourceBase);
	}


	//----------
	// プロセス
	//----------
	public virtual void  process (){
		// This is unconditional, with no wait or input check, so leaving the screen depends only
		// on process being called.
		mainProcessCode.setChangeState(2000, 0);
	}
}
