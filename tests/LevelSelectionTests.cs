/*
 * Checks the level selection screen that "click Play" opens. It covers totals and stars read from
 * prefs, locks set by UnlockedLevels, page arrows that play animations and stop at pages 1 and 6,
 * and the briefing typed out one character at a time. Missions are objects named by number, with
 * the lock overlay as child 0, the selection marker as child 1 and stars 1 to 3 as children 2 to
 * 4.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelSelectionTests : GameTest
{
	/// <summary>
	/// Each page carries an Animation whose lastPlayed and plays record which clip ran and how
	/// often.
	/// </summary>
	static Animation Page(int page) => Get<Animation>("Page" + page);
	static bool Locked(string mission) => Child(mission, 0).gameObject.activeSelf;
	/// <summary>
	/// Null when the star has no sprite, meaning it was not earned.
	/// </summary>
	static string Star(string mission, int star) => Child(mission, star + 1).GetComponent<Image>().sprite?.name;

	[Fact]
	public void OpeningSelectsTheHighestUnlockedMissionWithStarsAndTotals()
	{
		// Stars add up to 3 + 2 + 1 = 6 out of 90, three for each of 30 missions; LevelId 2 is
		// replaced by 7, the highest unlocked mission.
		Run("pref Gold 40", "pref Cash 50", "pref Stars1 3", "pref Stars2 2", "pref Stars30 1", "pref UnlockedLevels 7", "pref LevelId 2", "click Play");
		Assert.Equal(("40", "50", "6/90"), (Label("Gold"), Label("Cash"), Label("Stars")));
		Assert.True(Child("7", 1).gameObject.activeSelf);
		// Mission 7 lies on the second page, so page 2 slides in and page 1 plays nothing.
		Assert.Equal("MoveLeft1", Page(2).lastPlayed);
		Assert.Null(Page(1).lastPlayed);
		Assert.False(Locked("1") || Locked("5") || Locked("7"));
		Assert.True(Locked("8"));
		Assert.Equal(("GoldStar", "GoldStar", "GoldStar"), (Star("1", 1), Star("1", 2), Star("1", 3)));
		// Mission 2 has two stars, so its second star is gold and its third has no sprite.
		Assert.Equal(("GoldStar", null), (Star("2", 2), Star("2", 3)));
		Assert.Equal(("MISSION 7", "7"), (Label("LevelNumber"), host.Pref("LevelId")));
		Assert.True(Get<Button>("Play").interactable);
		Assert.True(GameObject.Find("LevelSelection").GetComponent<LevelSelection>().shop.GetComponent<StoreMenu>().ls);
	}

	[Fact]
	public void ArrowsPageWithinOneToSix()
	{
		Run("click Play");
		// The left arrow is hidden on page 1, yet calling OnClick directly still runs page 1's
		// animation three times, ending with MoveRight1.
		Assert.False(Shown("Left"));
		var levels = GameObject.Find("LevelSelection").GetComponent<LevelSelection>();
		levels.OnClick(levels.leftArrow);
		Assert.Equal((3, "MoveRight1"), (Page(1).plays, Page(1).lastPlayed));
		Run("click Right");
		Assert.Equal(("MoveLeft2", "MoveLeft1"), (Page(1).lastPlayed, Page(2).lastPlayed));
		Assert.True(Shown("Left"));
		Run("click Left");
		Assert.Equal(("MoveRight1", "MoveRight2"), (Page(1).lastPlayed, Page(2).lastPlayed));
		// Five right clicks from page 1 reach page 6, where the right arrow is hidden.
		for (int i = 0; i < 5; i++)
			Run("click Right");
		Assert.False(Shown("Right"));
		levels.OnClick(levels.rightArrow);
		Assert.Equal((3, "MoveLeft1"), (Page(6).plays, Page(6).lastPlayed));
		levels.OnClick(levels.leftArrow);
		Assert.Equal("MoveRight1", Page(5).lastPlayed);
	}

	[Fact]
	public void ChoosingAMissionTypesItsBriefingAndSelectsItOnlyWhenUnlocked()
	{
		// Mission 3 is locked with the default unlock count, so its briefing is shown and its
		// rewards and conditions are copied to the statics, but LevelId stays 1 and Play stays
		// disabled.
		Run("click Play", "click 3");
		Assert.Equal(("MISSION 3", "+150", "+1500"), (Label("LevelNumber"), Label("GoldReward"), Label("CashReward")));
		Assert.Equal("ACCOMPLISH WITH HEADSHOTS ≥ 2", Label("Star2Condition"));
		Assert.Equal((150, 1500, 3, 2, 30), (LevelSelection.missionGoldReward, LevelSelection.missionCashReward, LevelSelection.missionStar1Condition, LevelSelection.missionStar2Condition, LevelSelection.missionStar3Condition));
		Assert.Equal("F", Label("Objective"));
		// After one second eleven characters are typed, with a one-shot sound played twelve times.
		Run("wait 1");
		Assert.Equal("FIGHT FOR T", Label("Objective"));
		Assert.Equal(12, Get<AudioSource>("LevelSelection").oneShots);
		Assert.False(Get<Button>("Play").interactable);
		Assert.False(Child("3", 1).gameObject.activeSelf || Child("1", 1).gameObject.activeSelf);
		Assert.Equal("1", host.Pref("LevelId"));

		// Ten more seconds are enough for the whole objective.
		Run("wait 10");
		Assert.Equal("FIGHT FOR THE SECURITY OF YOUR CITY AND MAKE YOUR PEOPLE SAFE.", Label("Objective"));
		// Mission 1 is unlocked, so choosing it marks it and enables Play.
		Run("click 1");
		Assert.True(Child("1", 1).gameObject.activeSelf);
		Assert.True(Get<Button>("Play").interactable);
	}

	[Fact]
	public void TheLastMissionsCanBeChosenWithTheGoalsTheyShow()
	{
		Run("pref UnlockedLevels 30", "click Play", "click 29");
		Assert.Equal(("MISSION 29", "ACCOMPLISH WITH TIME ≥ 70S"), (Label("LevelNumber"), Label("Star3Condition")));
		Assert.Equal(70, LevelSelection.missionStar3Condition);
		Assert.Equal("29", host.Pref("LevelId"));
		Run("click 30");
		Assert.Equal(("MISSION 30", "ACCOMPLISH WITH HEADSHOTS ≥ 13"), (Label("LevelNumber"), Label("Star2Condition")));
		Assert.Equal(13, LevelSelection.missionStar2Condition);
		Assert.Equal("30", host.Pref("LevelId"));
	}

	[Fact]
	public void SoundOffSilencesTheBriefingAndTheMissionStart()
	{
		// With Sound Off the text still types at the same pace, but no one-shots play and the
		// level's start sound is silent too.
		Run("pref Sound Off", "click Play", "wait 1");
		Assert.Equal(11, Label("Objective").Length);
		Assert.Equal(0, Get<AudioSource>("LevelSelection").oneShots);
		Run("scene Level", "wait 2");
		Assert.Equal(0, Get<AudioSource>("LevelManager").plays);
	}

	[Fact]
	public void LeavingStartsTheChosenMissionOrReturnsToMenuOrStore()
	{
		// Starting mission 2 places the player at (2, 0, 4).
		Run("pref UnlockedLevels 3", "click Play", "click 2", "click Play");
		Assert.Equal((false, true), (Shown("LevelSelection"), Shown("LevelManager")));
		Assert.Equal(new Vector3(2, 0, 4), GameObject.Find("Player").transform.position);
		// A new host returns to the main menu for the next two exits.
		host = new Host(Url("games.json"));
		Run("click Play", "click Cross");
		Assert.Equal((false, true), (Shown("LevelSelection"), Shown("MainMenu")));
		Run("click Play", "click Get");
		Assert.Equal((false, true), (Shown("LevelSelection"), Shown("Store")));
	}
}
