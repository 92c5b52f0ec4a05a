/*
 * Holds the game's fixed settings, share and review texts, and the stage table of 50 entries. Each
 * entry is a "name,image ID,answer" string. The getData helpers split the chosen entry again on
 * every call and parse one column from it. The play and success screens read the name, image and
 * answer through these helpers. The hint text is worked out from the answer, so no stage needs its
 * own hint string.
 */
using System.Linq;

/// <summary>
/// データファイル
/// </summary>
public class DataCode {


	//----------
	// ローカル通知（秒後）
	//----------
	public const int LOCAL_PUSH_SHORT = 60 * 60 * 24;
	/// <summary>
	/// Both delays are in seconds: 86,400 for one day and 604,800 for seven days.
	/// </summary>
	public const int LOCAL_PUSH_LONG = 60 * 60 * 24 * 7;


	//----------
	// レビュー
	//----------
	public const string ANDROID_REVIEW_URL = "market://details?id=com.example.picturequiz";
	public const string DIALOG_REVIEW_AUTO = "遊んでいただき\nありがとうございます！\nレビューで応援してください！";
	public const string DIALOG_REVIEW_HINT = "レビューを書くと\nヒントが見られます！";


	//----------
	// シェア（<title>は問題名）
	//----------
	public const string TWITTER_MESSAGE0 = "この問題、わかるかな？ #画像クイズ";
	public const string TWITTER_MESSAGE1 = "「<title>」がわからなかった… #画像クイズ";
	public const string TWITTER_MESSAGE2 = "「<title>」に正解した！ #画像クイズ";
	public const string TWITTER_MESSAGE3 = "画像クイズで遊んでいます！ #画像クイズ";
	public const string TWITTER_MESSAGE4 = "画像クイズを全問クリアした！ #画像クイズ";


	//----------
	// 広告（TRAP_TIME: 表示までの秒、TRAP_COUNT: トラップまでの回数）
	//----------
	public const float TRAP_TIME0 = 0.5f;
	public const float TRAP_TIME1 = 0.5f;
	public const int TRAP_COUNT0 = 3;
	public const int TRAP_COUNT1 = 3;
	public const int TRAP_COUNT2 = 3;
	public const int TRAP_COUNT3 = 3;
	public const int TRAP_COUNT4 = 3;
	[System.NonSerialized] public static int OFF_TRAP = 0;
	public const int INTERSTITIAL_COUNT0 = 3;


	//----------
	// アンケート（ConnectionCode.setQAで設定）
	//----------
	public const int QA_USE_MAX = 3;
	/// <summary>
	/// These stay empty until ConnectionCode.setQA writes a question into them.
	/// </summary>
	[System.NonSerialized] public static string DATA_QA_MES = "";
	[System.NonSerialized] public static string DATA_QA_YES = "";
	[System.NonSerialized] public static string DATA_QA_NO = "";


	//----------
	// 画像ID → 画像名
	//----------
	public static string[] CHANGE_IMAGE_NAME_TO_ID = Enumerable.Range(1, 50).Select(i => "image" + i.ToString("00")).ToArray();


	//----------
	// 問題データ（問題名,画像ID,正解 0〜2）
	//----------
	public static string[] DATA_STAGE = {
		"第1問,0,1",
		"第2問,1,0",
		"第3問,2,1",
		"第4問,3,2",
		"第5問,4,0",
		"第6問,5,0",
		"第7問,6,2",
		"第8問,7,0",
		"第9問,8,1",
		"第10問,9,2",
		"第11問,10,0",
		"第12問,11,2",
		"第13問,12,0",
		"第14問,13,0",
		"第15問,14,0",
		"第16問,15,1",
		"第17問,16,1",
		"第18問,17,0",
		"第19問,18,0",
		"第20問,19,0",
		"第21問,20,2",
		"第22問,21,1",
		"第23問,22,0",
		"第24問,23,2",
		"第25問,24,0",
		"第26問,25,0",
		"第27問,26,2",
		"第28問,27,2",
		"第29問,28,2",
		"第30問,29,0",
		"第31問,30,2",
		"第32問,31,2",
		"第33問,32,1",
		"第34問,33,0",
		"第35問,34,0",
		"第36問,35,0",
		"第37問,36,2",
		"第38問,37,0",
		"第39問,38,1",
		"第40問,39,1",
		"第41問,40,0",
		"第42問,41,2",
		"第43問,42,0",
		"第44問,43,2",
		"第45問,44,1",
		"第46問,45,2",
		"第47問,46,2",
		"第48問,47,0",
		"第49問,48,0",
		"第50問,49,2",
	};

	/// <summary>
	/// Column 0 is the name, 1 is the image ID and 2 is the answer. An index outside 0–49 throws,
	/// and a comma inside a name would shift the columns that follow it.
	/// </summary>
	public static string  getData (int index, int column){
		return DATA_STAGE[index].Split(',')[column];
	}

	public static string  getData_STAGE_NAME (int index){
		return getData(index, 0);
	}

	// 問題画像と答え画像は同じ画像ID（名前の-1と-2で分かれる）
	public static int  getData_QUEST_IMG_ID (int index){
		// Both image getters read column 1. The question and answer screens pass that ID into
		// separate sprite arrays, spriteQ and spriteA.
		return int.Parse(getData(index, 1));
	}

	public static int  getData_ANS_IMG_ID (int index){
		return int.Parse(getData(index, 1));
	}

	public static int  getData_ANSWER (int index){
		// The answer is 0 to 2, the same offset PlayCode adds to input code 20000007 for the three
		// answer buttons.
		return int.Parse(getData(index, 2));
	}

	// ヒント: 正解でない選択肢を一つ教える
	public static string  getData_HINT (int index){
		// Adding 1 or 2 (chosen by the index's parity) before taking the value mod 3 never gives
		// back the answer itself, and the final +1 makes it 1-based. Example: index 0 with answer
		// 1 gives (1+1+0)%3+1 = 3. Index 1 with answer 0 gives (0+1+1)%3+1 = 3.
		return "ヒント：" + ((getData_ANSWER(index) + 1 + index % 2) % 3 + 1) + "番ではありません";
	}
}
