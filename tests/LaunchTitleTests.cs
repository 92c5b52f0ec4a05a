/*
 * Checks the launch and the title screen from outside. Each test starts the game with launch,
 * types input codes and then checks the main state, printed plug-in calls and saved PlayerPrefs.
 * Most tests start from a deleted prefs file, and one relaunches with the file kept to check that
 * saved data continues.
 */
using UnityEngine;
using Xunit;

public class LaunchTitleTests : GameTest {

	[Fact]
	public void FirstRunResetsAndASecondStartContinues() {
		launch();
		// launch already runs 60 frames, so the loading screen has handed over to the title by
		// this point.
		Assert.Equal(2000, MainProcessCode.main_state);
		Assert.Equal(1, printed("FirebaseAnalyticsCode.AnalyticsSend(起動,起動,1)"));
		// A first run saves stage 0 as open (1) and stage 1 as locked (0).
		Assert.Equal(new[] { 1, 0 }, new[] { PlayerPrefs.GetInt("data_clear[0]"), PlayerPrefs.GetInt("data_clear[1]") });
		input("20000001");

		// Passing false keeps PlayerPrefs.txt. The launch counter therefore reads 2, and the
		// volume muted by 20000001 is still 0.
		launch(false);
		Assert.Equal(1, printed("=== CONTINUE DATA ==="));
		Assert.Equal(1, printed("AnalyticsSend(起動,起動,2)"));
		Assert.Equal(0, MainProcessCode.data_volume);
		Assert.Equal(1, MainProcessCode.data_clear[0]);
	}

	[Fact]
	public void SoundOffAndOnIsSavedShownAndSet() {
		launch();
		input("20000001");
		Assert.Equal(0, PlayerPrefs.GetFloat("data_volume"));
		Assert.True(shown(IntroCode.objectIntroBase, "anim/base/INPUT_BUTTON_SOUND_OFF"));
		Assert.False(shown(IntroCode.objectIntroBase, "anim/base/INPUT_BUTTON_SOUND_ON"));
		Assert.Equal(new[] { 0f, 0f }, new[] { SoundCode.audioSourceBGM.volume, SoundCode.audioSourceSE.volume });

		// 20000001 saved volume 0, and 20000002 switches the sound back on, setting both sources
		// to 1.
		input("20000002");
		Assert.Equal(1, PlayerPrefs.GetFloat("data_volume"));
		Assert.True(shown(IntroCode.objectIntroBase, "anim/base/INPUT_BUTTON_SOUND_ON"));
		Assert.Equal(new[] { 1f, 1f }, new[] { SoundCode.audioSourceBGM.volume, SoundCode.audioSourceSE.volume });
	}

	[Fact]
	public void ReviewOpensTheStoreAndIsSaved() {
		launch();
		input("20000000");
		// 20000000 is the title's review button. It opens the store URL and saves the reviewed
		// flag.
		Assert.Equal(1, printed("Application.OpenURL(" + DataCode.ANDROID_REVIEW_URL + ")"));
		Assert.Equal(1, PlayerPrefs.GetFloat("data_is_review"));
	}

	[Fact]
	public void StartGoesToTheMenuAndTheBGMStartsOnce() {
		launch();
		input("20000003");
		Assert.Equal(3000, MainProcessCode.main_state);
		input("20000017");
		Assert.Equal(2000, MainProcessCode.main_state);
		// Going from the title to the menu and back must not restart the music, so bgm0 is printed
		// only once.
		Assert.Equal(1, printed("AudioSource.Play(bgm0)"));
	}

	[Fact]
	public void TheHiddenSpotClearsAllStagesOnThe100thPress() {
		launch();
		for(int i = 0 ; i < 99 ; i++) {
			// Stage 49 is still locked after 99 presses, and the 100th press clears all 50 stages
			// and saves them.
			input("3000");
		}
		Assert.Equal(0, PlayerPrefs.GetInt("data_clear[49]"));
		input("3000");
		Assert.All(MainProcessCode.data_clear, clear => Assert.Equal(2, clear));
		Assert.Equal(2, PlayerPrefs.GetInt("data_clear[49]"));
	}

	[Fact]
	public void PauseSchedulesTheNotificationsAndSavesAndResumeOnlyLogs() {
		launch();
		// This is set in memory only, so finding 1 in PlayerPrefs shows that pausing saves.
		MainProcessCode.data_clear[3] = 1;
		input("pause");
		Assert.Equal(1, printed("SimpleAndroidNotificationsCode.CancelAll()"));
		Assert.Equal(1, printed("ScheduleNormal_short(" + DataCode.LOCAL_PUSH_SHORT + ")"));
		Assert.Equal(1, printed("ScheduleNormal_long(" + DataCode.LOCAL_PUSH_LONG + ")"));
		Assert.Equal(1, printed("IgaworksAndroidInit.suspend()"));
		Assert.Equal(1, PlayerPrefs.GetInt("data_clear[3]"));

		input("resume");
		Assert.Equal(1, printed("=== OnApplicationPause is Resume!"));
		// The count stays at 1, showing that resuming logs without cancelling the notifications
		// again.
		Assert.Equal(1, printed("CancelAll()"));
	}

	[Fact]
	public void DebugInputsReachDebugTextAndTheNativeAd() {
		launch();
		input("40000000", "40000002", "40000003");
		// DebugText has no component of the game, so its TextMesh is created by the lookup and
		// holds what the debug inputs wrote.
		Assert.Equal(">>>0.05", GameObject.Find("DebugText").GetComponent<TextMesh>().text);
		Assert.Equal(1, printed("AdMobNativeExpressAdCode._zoomUp()"));
		Assert.Equal(1, printed("AdMobNativeExpressAdCode._zoomDown()"));
		input("40000004");
		Assert.Equal("v2:(2.0, 2.0)", GameObject.Find("DebugText").GetComponent<TextMesh>().text);
	}
}
