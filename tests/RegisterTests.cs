/*
 * Drives the registration flow through Play, with a fresh host on a temporary prefs file per test,
 * then checks the saved UserInfo and which scene objects exist.
 */
using Xunit;
using UnityEngine;

namespace Tests
{
	public class RegisterTests
	{
		[Fact]
		public void RegisteringWritesTheDefaultSaveAndOpensTheMap()
		{
			// Disposing at the end of the test deletes the temporary prefs file.
			using var p = new Play().Start();
			p.Register("Alice", "Ava_2");
			JSONObject save = p.Save();
			Assert.Equal("Alice", save["UserName"].str);
			Assert.Equal("Ava_2", save["AvaName"].str);
			Assert.Equal(6000, save["Money"].f);
			Assert.True(GameObject.Find("MapChoseScene") != null);
			Assert.True(GameObject.Find("MenuScene") == null);
		}

		[Theory]
		[InlineData("")]
		[InlineData("Bob!")]
		public void ABadNameShowsTheNoticeAndSavesNothing(string name)
		{
			using var p = new Play().Start();
			// Skips the avatar choice; both the empty name and "Bob!" are expected to be rejected.
			p.Do("tap", "wait 1", "type InputName " + name, "call MenuScene RegisterController.CompleteRegisterUser", "wait 2");
			Assert.False(PlayerPrefs.HasKey("UserInfo"));
			Assert.True(GameObject.Find("NotiPopup") != null);
		}

		[Fact]
		public void TheNoticesOkTakesTheNoticeOffTheScreen()
		{
			using var p = new Play().Start();
			p.Do("tap", "wait 1", "type InputName Bob!", "call MenuScene RegisterController.CompleteRegisterUser", "wait 1",
				"call MenuScene RegisterController.DisablePopupNoti", "wait 1");
			// Checks the screenshot text rather than a scene lookup.
			Assert.DoesNotContain("NotiPopup", p.Screen());
		}

		[Fact]
		public void AReturningPlayerGoesStraightToTheMap()
		{
			using var p = new Play().Start();
			p.Register();
			// A second Start makes a new Host on the same prefs path, so the save from Register is
			// read back like a relaunch.
			p.Start().Do("tap", "wait 2");
			Assert.True(GameObject.Find("MapChoseScene") != null);
		}
	}
}
