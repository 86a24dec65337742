/*
 * Checks the main menu that the host opens at start: saved totals, first-launch weapon unlock, the
 * screens each button opens and the interstitials they cost, the exit prompt, the ad-removal
 * button, the return after a won mission and the cash reward paid for rewarded videos.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void MenuOpensWithSavedTotalsAndUnlocksTheFirstWeaponOnlyOnFirstLaunch()
	{
		// On first launch, weapon 1 is unlocked and equipped.
		Assert.Equal("Unlocked", host.Pref("Weapon1"));
		Assert.Equal("1", host.Pref("WeaponId"));
		Assert.Equal("0", Label("Gold"));
		Assert.Equal("0", Label("Cash"));
		Assert.True(CrossPromotion.showCrossPromotionPanel);
		var store = GameObject.Find("MainMenu").GetComponent<MenuUI>().shop.GetComponent<StoreMenu>();
		// Set here to show that reloading the menu resets these flags.
		store.ls = store.ws = true;

		Run("pref WeaponId 3", "pref Gold 70", "pref Cash 80");
		// Stopped time is used to show that opening the menu sets timeScale back to 1.
		Time.timeScale = 0;
		Run("scene Menu");
		// Not first launch any more, so the saved WeaponId 3 is kept.
		Assert.Equal("3", host.Pref("WeaponId"));
		Assert.Equal("70", Label("Gold"));
		Assert.Equal("80", Label("Cash"));
		Assert.Equal(1, Time.timeScale);
		store = GameObject.Find("MainMenu").GetComponent<MenuUI>().shop.GetComponent<StoreMenu>();
		Assert.Equal((true, false, false, false, false), (store.mm, store.em, store.ls, store.sm, store.ws));
	}

	[Fact]
	public void MenuButtonsOpenTheirScreensAndPages()
	{
		// Each entry is a button, the screen it should open and the interstitials it should cost;
		// only Cross also shows the cross-promotion panel.
		foreach (var (button, screen, ads) in new[] { ("Play", "LevelSelection", 1), ("Weapon", "WeaponSelection", 1), ("Get", "Store", 0), ("Shop", "Store", 0), ("Setting", "Settings", 0), ("Cross", "Exit", 0) })
		{
			host = new Host(Url("games.json"));
			// The start-up promotion panel is closed first so its presence is not confused with
			// the one Cross opens.
			Run("wait 0.1", "send CrossPromotion CloseCrossPromotion");
			int before = Interstitials;
			Run("click " + button, "wait 0.1");
			Assert.False(Shown("MainMenu"), button);
			Assert.True(Shown(screen), button);
			Assert.Equal(ads, Interstitials - before);
			Assert.Equal(button == "Cross", Shown("Panel_CrossPromotion"));
		}

		host = new Host(Url("games.json"));
		// Four of these five clicks open a Play Store link, and the menu stays open.
		Run("click More", "click Rate", "click Ad1", "click Ad2", "click Gold");
		Assert.Equal(4, Count("OpenURL https://play.google.com/store/"));
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.shooter", Output);
		Assert.True(Shown("MainMenu"));
	}

	[Fact]
	public void EscapeOpensTheExitPromptWithOneAdWhileItStaysOpen()
	{
		// A second Escape while the prompt is open adds no second interstitial.
		Run("key Escape", "key Escape");
		Assert.True(Shown("Exit"));
		Assert.Equal(1, Interstitials);
	}

	[Fact]
	public void RemovedAdsHideTheBlockAdsButton()
	{
		Run("wait 0.1");
		Assert.True(Shown("BlockAds"));
		// Setting BlockAds to Yes hides the button within a tenth of a second.
		Run("pref BlockAds Yes", "wait 0.1");
		Assert.False(Shown("BlockAds"));
	}

	[Fact]
	public void WonMissionReturnsToLevelSelectionOnce()
	{
		// Next after the win goes to level selection on the newly unlocked mission 3 and clears
		// the flag, so the menu is skipped only once.
		Run("pref LevelId 2", "pref UnlockedLevels 2", "scene Level", "text Targets 2/2", "wait 1.3", "click Next");
		Assert.False(Shown("MainMenu"));
		Assert.True(Shown("LevelSelection"));
		Assert.Equal("MISSION 3", Label("LevelNumber"));
		Assert.False(SuccessMenu.showLevelSelection);
	}

	[Fact]
	public void GetRewardPaysCashOncePerVideoOnEachScreen()
	{
		// Each reward adds 500 cash: 100 becomes 600, then 1100, then 1600, with one rewarded
		// video on each of the three screens, and the total is saved to the pref.
		Run("pref Cash 100", "scene Menu", "click GetReward", "wait 0.5");
		Assert.Equal("600", Label("Cash"));
		Run("click Play", "click GetReward", "wait 0.5");
		Assert.Equal("1100", Label("Cash"));
		Run("click Cross", "click Weapon", "click GetReward", "wait 0.5");
		Assert.Equal("1600", Label("Cash"));
		Assert.Equal("1600", host.Pref("Cash"));
		Assert.Equal(3, Count("Unity Ads shows rewardedVideo"));
	}
}
