/// <summary>
/// 入力ファイル
/// </summary>
public class InputCode {


	//----------
	// 入力コード（押されたボタンのコード、二つまで）
	//----------
	[System.NonSerialized] public static int[] input_status = new int[2];
	[System.NonSerialized] public static int[] input_rollover_status = new int[2];


	//----------
	// 入力クリア
	//----------
	public static void  clearInput (){
		int i;

		// Both slots of both arrays go back to 0, the value Program treats as a free slot.
		for(i = 0; i < 2; i++){
			input_status[i] = 0;
			input_rollover_status[i] = 0;
		}
	}
}
