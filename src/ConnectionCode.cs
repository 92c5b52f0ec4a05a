/*
 * Turns a question index into the current yes/no survey question and its two answer labels. The
 * index's tens pick one of the 36 subjects and its units pick one of the 10 templates. The
 * template's {0} is filled with the subject, and the three strings are written into DataCode's
 * shared survey fields.
 */
using UnityEngine;

/// <summary>
/// 通信ファイル（アンケートの質問）
/// </summary>
[System.Serializable]
public class ConnectionCode : MonoBehaviour {


	//----------
	// 質問テーブル（36の題材 × 10の問い = 360問）
	//----------
	[System.NonSerialized] public static string[] QA_SUBJECT = {
		"犬", "猫", "朝", "夜", "夏", "冬", "海", "山", "雨", "雪", "花", "本",
		"映画", "音楽", "料理", "旅行", "写真", "絵", "ゲーム", "スポーツ", "電車", "車", "自転車", "カフェ",
		"ケーキ", "果物", "野菜", "魚", "肉", "お茶", "コーヒー", "公園", "図書館", "動物園", "花火", "お祭り"
	};
	[System.NonSerialized] public static string[,] QA_QUESTION = {
		{ "{0}は好きですか？", "好き", "嫌い" },
		{ "{0}は得意ですか？", "得意", "苦手" },
		{ "{0}をよく見かけますか？", "よく見る", "あまり見ない" },
		{ "{0}に詳しいですか？", "詳しい", "詳しくない" },
		{ "{0}のことを毎日考えますか？", "考える", "考えない" },
		{ "{0}を友達にすすめますか？", "すすめる", "すすめない" },
		{ "{0}は大切ですか？", "大切", "そうでもない" },
		{ "最近{0}を見ましたか？", "見た", "見ていない" },
		{ "{0}の話をよくしますか？", "よくする", "あまりしない" },
		{ "{0}はなくても平気ですか？", "平気", "困る" }
	};


	//----------
	// 質問設定（0〜359）
	//----------
	public static void  setQA (int i){
		// Example: i = 57 gives template 7 and subject 5. Any index from 360 upward makes i / 10
		// at least 36, which is past the subject table and throws.
		DataCode.DATA_QA_MES = string.Format(QA_QUESTION[i % 10, 0], QA_SUBJECT[i / 10]);
		DataCode.DATA_QA_YES = QA_QUESTION[i % 10, 1];
		DataCode.DATA_QA_NO = QA_QUESTION[i % 10, 2];
	}
}
