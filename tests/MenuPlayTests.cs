/*
 * Drives the game through the GameTest helpers by feeding input codes and stepping frames, then
 * checks state fields, printed call traces, sprites and texts on the menu and play screens. Each
 * test starts with launch(). The hint test calls launch(false) partway through and repeats the
 * same inputs to check that the hint state set earlier is still there.
 */
using UnityEngine;
using Xunit;

public class MenuPlayTests : GameTest {

	[Fact]
	public void AnOpenStageStartsPlayWithItsQuestionPicture() {
		launch();
		input("20000003");
		Assert.True(shown(MenuCode.objectCellBase[0], "anim/base/open"));
		Assert.True(shown(MenuCode.objectCellBase[1], "anim/base/lock"));
		// Index 0 is the cell asserted open above. The locked-stage test taps index 5 instead and
		// expects main_state to stay at 3000 with no play event printed.
		input("ui 0");
		Assert.Equal(5000, MainProcessCode.main_state);
		Assert.Equal(1, printed("FirebaseAnalyticsCode.AnalyticsSend(プレイ問題1,プレイ問題,1)"));
		// Assert.Same requires the play image to be the very sprite object indexed by the stage's
		// question image ID, not just an equal one.
		Assert.Same(mainProcessCode.spriteQ[DataCode.getData_QUEST_IMG_ID(0)], PlayCode.objectPlayBase.transform.FindChild("anim/base/image").GetComponent<SpriteRenderer>().sprite);
		Assert.Equal(DataCode.getData_STAGE_NAME(0), text(PlayCode.objectPlayBase, "anim/base/text_title"));
	}

	[Fact]
	public void ALockedStageDoesNothingAndBackReturnsToTheTitle() {
		launch();
		input("20000003", "ui 5");
		Assert.Equal(3000, MainProcessCode.main_state);
		Assert.Equal(0, printed("プレイ問題"));
		input("20000017");
		Assert.Equal(2000, MainProcessCode.main_state);
	}

	[Fact]
	public void EachStageIsJudgedByItsOwnAnswer() {
		launch();
		input("20000003", "ui 0", "20000008");
		Assert.Equal(7000, MainProcessCode.main_state);
		// The same final input 20000008 gives 7000 on the first stage but 6000 after 20000018, so
		// the outcome depends on the current stage rather than on the input alone.
		input("20000018", "20000008");
		Assert.Equal(6000, MainProcessCode.main_state);
	}

	[Fact]
	public void ShareSendsTheQuestionImageAndBackReturnsToTheMenu() {
		launch();
		input("20000003", "ui 0", "20000006");
		Assert.Equal(1, printed("Sap2Tcp2Share.setName(image01-1.png)"));
		input("20000014");
		Assert.Equal(3000, MainProcessCode.main_state);
	}

	[Fact]
	public void TheHintAsksForAReviewFirstAndIsKeptAfterARestart() {
		launch();
		input("20000003", "ui 0", "20000011");
		Assert.Equal(DataCode.DIALOG_REVIEW_HINT, MainProcessCode.objectReviewBase.transform.FindChild("base/Canvas/Text").GetComponent<UnityEngine.UI.Text>().text);
		input("20000015");
		Assert.Equal(1, printed("Application.OpenURL("));
		Assert.Equal(DataCode.getData_HINT(0), text(PlayCode.objectPlayBase, "anim/base/text_hint"));

		// This is a second launch with false. The hint count of 1 and the inactive review dialog
		// below show that the hint taken before it survived.
		launch(false);
		input("20000003", "ui 0", "20000011");
		Assert.True(shown(PlayCode.objectPlayBase, "anim/base/text_hint"));
		Assert.Equal(1, MainProcessCode.data_hint_count);
		Assert.False(MainProcessCode.objectReviewBase.activeSelf);
	}

	[Fact]
	public void NoOnTheHintPromptShowsNothing() {
		launch();
		input("20000003", "ui 0", "20000011", "20000016");
		Assert.False(MainProcessCode.objectReviewBase.activeSelf);
		Assert.False(shown(PlayCode.objectPlayBase, "anim/base/text_hint"));
		Assert.Equal(0, MainProcessCode.data_hint[0]);
	}

	[Fact]
	public void OnceReviewedTheHintPlaysTheMovieMutedAndItsRewardOpensIt() {
		launch();
		input("20000000", "20000003", "ui 0");
		// Writing input_status directly and stepping one frame at a time lets the muted BGM be
		// checked on the first frame and the restored SE volume on the next.
		InputCode.input_status[0] = 20000011;
		Host.Frames(1);
		Assert.Equal(1, printed("ADGenerationMovieCode.showMovie()"));
		Assert.Equal(0, SoundCode.audioSourceBGM.volume);
		Host.Frames(1);
		Assert.Equal(1, SoundCode.audioSourceSE.volume);
		Assert.True(shown(PlayCode.objectPlayBase, "anim/base/text_hint"));
		Assert.Equal(1, PlayerPrefs.GetInt("data_hint[0]"));
	}
}
