/*
 * Covers the miss screen, the clear screen and the rectangle trap, driving them with input codes
 * and checking main_state, popup flags, printed call traces and PlayerPrefs. The miss helper
 * starts a fresh game and ends on a closed trap, so the tests that use it begin from the miss
 * screen. CountTrapOffTrapAndIPadRules calls showRectangle and checkTypeRectangle directly and
 * steers them through DataCode.OFF_TRAP and SystemInfo.deviceModel. The clear tests use
 * launch(false) to check progress that was stored earlier.
 */
using UnityEngine;
using Xunit;

public class MissSuccessTests : GameTest {

	// A wrong answer to stage 1; the first miss brings the count-trap rectangle, which is closed.
	void miss() {
		launch();
		input("20000003", "ui 0", "20000007", "20000019");
	}

	[Fact]
	public void TheMissScreenOpensWithItsPopupAndTheTrapHoldsInput() {
		launch();
		input("20000003", "ui 0", "20000007", "20000004");
		Assert.Equal(6000, MainProcessCode.main_state);
		Assert.True(MainProcessCode.objectRectangleTrapBase.activeSelf);
		Assert.True(MissCode.popupShow);
		input("20000019");
		Assert.False(MainProcessCode.objectRectangleTrapBase.activeSelf);
		Assert.False(MissCode.popupShow);
	}

	[Fact]
	public void TheFirstDismissalAndThenEveryThirdShowsAnInterstitial() {
		miss();
		input("20000005");
		Assert.Equal(1, printed("AdMobInterstitialCode.ShowInterstitial()"));
		// Printed counts are cumulative. The three further rounds leave the count at 1, 1 and then
		// 2, so interstitials appear on the first and fourth dismissals only.
		foreach(int expected in new[] { 1, 1, 2 }) {
			input("20000010", "20000007", "20000019", "20000004");
			Assert.Equal(expected, printed("ShowInterstitial()"));
		}
	}

	[Fact]
	public void ShareRetryAndBackToTheTitle() {
		miss();
		input("20000004", "20000006");
		Assert.Equal(1, printed("Sap2Tcp2Share.setText(" + DataCode.TWITTER_MESSAGE1.Replace("<title>", "第1問") + ")"));
		input("20000010");
		Assert.Equal(5000, MainProcessCode.main_state);
		// There are two play events for stage 1, one from miss() and one from the retry just made.
		Assert.Equal(2, printed("AnalyticsSend(プレイ問題1,プレイ問題,1)"));
		input("20000007", "20000004", "20000017");
		Assert.Equal(2000, MainProcessCode.main_state);
	}

	[Fact]
	public void TheQuestionnaireAsksThreeQuestionsThenShowsTheAnswer() {
		miss();
		input("20000004", "20000012", "20000015");
		Assert.Equal("1/3", text(MissCode.objectMissBase, "popupQA/anim/base/text_count"));
		Assert.EndsWith("か？", MissCode.objectMissBase.transform.FindChild("popupQA/anim/base/Canvas/Text").GetComponent<UnityEngine.UI.Text>().text);
		// The reply before each next popup decides its text: 20000019 leads to DATA_QA_YES and
		// 20000016 to DATA_QA_NO.
		input("20000015", "20000019");
		Assert.Equal(DataCode.DATA_QA_YES, text(MissCode.objectMissBase, "popupQANext/anim/base/text"));
		input("20000013", "20000016");
		Assert.Equal(DataCode.DATA_QA_NO, text(MissCode.objectMissBase, "popupQANext/anim/base/text"));
		input("20000013");
		Assert.Equal("3/3", text(MissCode.objectMissBase, "popupQA/anim/base/text_count"));
		input("20000015");
		Assert.True(shown(MissCode.objectMissBase, "popupQANext/anim/base/INPUT_BUTTON_END"));
		input("20000020");
		Assert.Equal(7000, MainProcessCode.main_state);
	}

	[Fact]
	public void NoOnTheConfirmClosesIt() {
		miss();
		input("20000004", "20000012", "20000005");
		Assert.False(MissCode.popupAnswerCheck || MissCode.popupQA);
		Assert.Equal(6000, MainProcessCode.main_state);
	}

	[Fact]
	public void CountTrapOffTrapAndIPadRules() {
		launch();
		// Four calls with identical arguments must give types 1, 0, 0, 1, so only the first and
		// fourth calls produce type 1.
		int[] types = new int[4];
		for(int i = 0 ; i < 4 ; i++) {
			mainProcessCode.showRectangle(2, 0.5f, 2);
			types[i] = mainProcessCode.checkTypeRectangle();
		}
		Assert.Equal(new[] { 1, 0, 0, 1 }, types);

		// With OFF_TRAP set, both the type and rectangle_timer come back as 0 and an interstitial
		// is printed instead.
		DataCode.OFF_TRAP = 1;
		mainProcessCode.showRectangle(1, 0.5f, 0);
		Assert.Equal(new[] { 0f, 0f }, new[] { mainProcessCode.checkTypeRectangle(), MainProcessCode.rectangle_timer });
		Assert.Equal(1, printed("AdMobInterstitialCode.ShowInterstitial()"));

		DataCode.OFF_TRAP = 0;
		// With the device model set to iPad, the type is still 0 but rectangle_timer is 0.1.
		SystemInfo.deviceModel = "iPad";
		mainProcessCode.showRectangle(1, 0.5f, 0);
		Assert.Equal(new[] { 0f, 0.1f }, new[] { mainProcessCode.checkTypeRectangle(), MainProcessCode.rectangle_timer });
	}

	[Fact]
	public void AClearShowsTheAnswerAndOpensTheNextStageForGood() {
		launch();
		input("20000003", "ui 0", "20000008");
		// Assert.Same checks that the shown sprite is the exact entry in spriteA for the stage's
		// answer image ID.
		Assert.Same(mainProcessCode.spriteA[DataCode.getData_ANS_IMG_ID(0)], SuccessCode.objectSuccessBase.transform.FindChild("anim/base/image").GetComponent<SpriteRenderer>().sprite);
		Assert.Equal(1, printed("FirebaseAnalyticsCode.AnalyticsSend(達成ステージ,達成ステージ,1)"));

		launch(false);
		// After the restart, data_clear holds 2 for stage 0, 1 for stage 1 and 0 for stage 2.
		// Tapping cell 1 must then start play with stage_selected 1.
		Assert.Equal(new[] { 2, 1, 0 }, new[] { MainProcessCode.data_clear[0], MainProcessCode.data_clear[1], MainProcessCode.data_clear[2] });
		input("20000003", "ui 1");
		Assert.Equal(new[] { 5000, 1 }, new[] { MainProcessCode.main_state, MainProcessCode.stage_selected });
	}

	[Fact]
	public void ShareSendsTheAnswerAndNextPlaysTheFollowingStage() {
		launch();
		input("20000003", "ui 0", "20000008", "20000006");
		Assert.Equal(1, printed("Sap2Tcp2Share.setText(" + DataCode.TWITTER_MESSAGE2.Replace("<title>", "第1問") + ")"));
		Assert.Equal(1, printed("Sap2Tcp2Share.setName(image01-2.png)"));
		input("20000018");
		Assert.Equal(new[] { 5000, 1 }, new[] { MainProcessCode.main_state, MainProcessCode.stage_selected });
		Assert.Equal(1, printed("AnalyticsSend(プレイ問題2,プレイ問題,2)"));
	}

	[Fact]
	public void BackShowsTheAutoReviewPromptWhichHoldsOtherInput() {
		launch();
		input("20000003", "ui 0", "20000008", "20000017");
		Assert.Equal(2000, MainProcessCode.main_state);
		Assert.True(MainProcessCode.objectReviewBase.activeSelf);
		Assert.Equal(DataCode.DIALOG_REVIEW_AUTO, MainProcessCode.objectReviewBase.transform.FindChild("base/Canvas/Text").GetComponent<UnityEngine.UI.Text>().text);
		// While the review prompt is active, 20000003 leaves main_state at 2000. Only 20000016
		// closes the prompt, and it opens no URL.
		input("20000003");
		Assert.Equal(2000, MainProcessCode.main_state);
		input("20000016");
		Assert.False(MainProcessCode.objectReviewBase.activeSelf);
		Assert.Equal(0, printed("OpenURL"));
	}

	[Fact]
	public void TheRetentionEventIsSentOnceAllStagesAreCleared() {
		launch();
		// The string 3000 is fed a hundred times before playing. Clearing stage 1 afterwards
		// prints the retention call once and saves data_retention as 1.
		for(int i = 0 ; i < 100 ; i++) {
			input("3000");
		}
		input("20000003", "ui 0", "20000008");
		Assert.Equal(1, printed("IgaworksAndroidInit.retention()"));
		Assert.Equal(1, PlayerPrefs.GetInt("data_retention"));
		// A second clear does not send the event again, so the printed count stays at 1.
		input("20000018", "20000007");
		Assert.Equal(7000, MainProcessCode.main_state);
		Assert.Equal(1, printed("retention()"));
	}
}
