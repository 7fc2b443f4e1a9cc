/*
 * Checks the home screen through Play runs: a first launch and a later one, the sound toggle, the
 * buttons that call the device or the ranking, and the back key's quit dialog. Each test matches
 * the lines the run printed and reads back the saved settings or the sound icon's sprite.
 */
using NekoKaidan;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class HomeTests
	{
		[Fact]
		public void FirstLaunchTurnsSoundOnAndOpensWithMusicBannerAndScreenEvent()
		{
			var output = Play.Start();
			Assert.Contains("android: jp.garlaren.superstairs.NativePlugin.sendAnalyticsScreenEvent(トップ)", output);
			Assert.Contains("audio: bgm_others", output);
			Assert.Contains("ad: banner on", output);
			Assert.True(PlayerPrefsManager.Instance.GetSoundVolume());
			Assert.Equal("sound_on", Play.Find<Image>("SoundIcon").sprite.name);
		}

		[Fact]
		public void ALaterLaunchKeepsTheSavedSoundOff()
		{
			// The lambda stores settings before the launch, so the home screen starts as on a
			// later launch with sound off. That is why no audio line is printed and the volume is
			// 0.
			var output = Play.From(() => {
				PlayerPrefsManager.Instance.SetAlreadyLaunched();
				PlayerPrefsManager.Instance.SetSoundVolume(false);
			});
			Assert.DoesNotContain("audio:", output);
			Assert.Equal(0, AudioListener.volume);
			Assert.Equal("sound_off", Play.Find<Image>("SoundIcon").sprite.name);
		}

		[Fact]
		public void SoundTogglesAndSavesTheSetting()
		{
			Play.Start();
			// The first launch turns sound on, so the first tap turns it off and plays nothing,
			// and the second turns it on and plays the button sound.
			Assert.DoesNotContain("audio:", Play.More("tap Sound"));
			Assert.False(PlayerPrefsManager.Instance.GetSoundVolume());
			Assert.Equal("sound_off", Play.Find<Image>("SoundIcon").sprite.name);
			Assert.Contains("audio: se_select_button", Play.More("tap Sound"));
			Assert.True(PlayerPrefsManager.Instance.GetSoundVolume());
			Assert.Equal(1, AudioListener.volume);
		}

		[Fact]
		public void StartOpensTheModeSelect()
		{
			Assert.Contains("scene: ModeSelect", Play.Start("tap Start"));
			Assert.True(GameManager.Instance.isShownTopScreen);
		}

		[Theory]
		[InlineData("Share", "share(暇つぶしに良い！")]
		[InlineData("Apps", "openSuperBoysPage()")]
		public void ShareAndAppsCallTheDevice(string button, string call)
		{
			var output = Play.Start("tap " + button);
			Assert.Contains("android: jp.garlaren.superstairs.NativePlugin." + call, output);
			Assert.Contains("audio: se_select_button", output);
		}

		[Fact]
		public void RankShowsTheRankingOfThePlayerSignedUpAtLaunch()
		{
			Play.Start();
			Assert.NotEqual("", PlayerPrefsManager.Instance.GetLobiUID());
			Assert.Contains("lobi: ranking", Play.More("tap Rank"));
		}

		[Fact]
		public void BackKeyAsksTheQuitDialogWhoseAnswerQuits()
		{
			Assert.Contains("android: jp.garlaren.superstairs.NativePlugin.showQuitDialog()", Play.Start("key escape"));
			// The dialog alone does not quit; only the native OnSelectQuitApp callback prints quit
			// and sets Engine.quit.
			Assert.False(Engine.quit);
			Assert.Contains("quit", Play.More("native HomeNativeCallback OnSelectQuitApp"));
			Assert.True(Engine.quit);
		}
	}
}
