/*
 * Starts the Level scene with chosen prefs and drives it by setting the text of HUD labels such as
 * Targets, Time and Health, or by sending messages to objects. The tests check where the player
 * and enemies are placed, when the success and failure panels appear, which levels get unlocked,
 * and how the ladder and lean collider affect the player. Interstitial counts cover the whole
 * captured output, so each later check includes earlier scenes.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	static FPSRigidBodyWalker Walker => Get<FPSRigidBodyWalker>("Player");

	[Fact]
	public void LevelStartPlacesThePlayerAndTheMissionsEnemies()
	{
		// Set beforehand to show that loading the level resets it to 0.
		LevelManager.headshotsCounter = 4;
		Run("pref LevelId 3", "scene Level");
		// Mission 3 places the player at (3, 0, 6) and turns the camera to a 30 degree yaw.
		Assert.Equal(new Vector3(3, 0, 6), GameObject.Find("Player").transform.position);
		Assert.Equal(new Vector3(0, 30, 0), Get<SmoothMouseLook>("MainCamera").originalRotation.eulerAngles);
		// Child 2 of LevelManager holds the mission's enemies, while the object at child path 0, 0
		// stays inactive.
		var group = Child("LevelManager", 2);
		Assert.Equal(new Vector3(31, 0, 1), group.GetChild(0).position);
		Assert.Equal(new Vector3(32, 0, 1), group.GetChild(1).position);
		Assert.True(group.GetChild(0).gameObject.activeSelf && group.GetChild(1).gameObject.activeSelf);
		Assert.False(Child("LevelManager", 0, 0).gameObject.activeSelf);
		// The first two body materials are replaced by Own, while the last two share one Soldier
		// material.
		var materials = Enumerable.Range(0, 4).Select(m => group.GetChild(0).GetChild(0).GetChild(1).GetChild(m).GetComponent<SkinnedMeshRenderer>().material.name).ToArray();
		Assert.Equal(("Own", "Own"), (materials[0], materials[1]));
		Assert.StartsWith("Soldier", materials[2]);
		Assert.Equal(materials[2], materials[3]);
		Assert.Equal(0, LevelManager.headshotsCounter);
		// The start sound plays between 1.4 and 1.6 seconds after loading.
		Run("wait 1.4");
		Assert.Equal(0, Get<AudioSource>("LevelManager").plays);
		Run("wait 0.2");
		Assert.Equal(1, Get<AudioSource>("LevelManager").plays);
	}

	[Fact]
	public void SuccessShowsOnceAndUnlocksOnlyFromTheHighestLevel()
	{
		// The success panel appears between 1.1 and 1.3 seconds after all targets are met, then
		// raises UnlockedLevels from 2 to 3 and shows one interstitial.
		Run("pref LevelId 2", "pref UnlockedLevels 2", "scene Level", "text Targets 2/2", "wait 1.1");
		Assert.False(Shown("MissionSuccess"));
		Run("wait 0.2");
		Assert.True(Shown("MissionSuccess"));
		Run("wait 2");
		Assert.Equal(("3", 1), (host.Pref("UnlockedLevels"), Interstitials));

		// Replaying level 1, below the highest, leaves UnlockedLevels at 3; with 1/2 targets
		// nothing is shown until the count reaches 2/2.
		Run("pref LevelId 1", "scene Level", "text Targets 1/2", "wait 2");
		Assert.False(Shown("MissionSuccess"));
		Run("text Targets 2/2", "wait 2");
		Assert.Equal(("3", 2), (host.Pref("UnlockedLevels"), Interstitials));
	}

	[Fact]
	public void FailureShowsOnePanelAtOnceOnTimeOutOrLaterOnNoHealth()
	{
		// Running out of time fails at once; the later zero health neither adds a panel nor a
		// second interstitial.
		Run("scene Level", "text Time 0:00", "wait 0.02");
		Assert.True(Shown("MissionFail"));
		Run("text Health 0%", "wait 2");
		Assert.Equal(1, Interstitials);

		// Zero health fails only after more than 1.1 seconds, and a time-out in that window does
		// not bring a second panel; the total of 2 includes the first scene's interstitial.
		Run("scene Level", "text Health 0%", "wait 1.1");
		Assert.False(Shown("MissionFail"));
		Run("wait 0.2", "text Time 0:00", "wait 2");
		Assert.True(Shown("MissionFail"));
		Assert.Equal(2, Interstitials);
	}

	[Fact]
	public void TheLadderClimbsWhilePlayerStaysAndReleasesOnExit()
	{
		Run("scene Level");
		// Sound is turned off so the climbing audio is left out of the test.
		Get<Ladder>("Ladder").playClimbingAudio = false;
		Walker.crouchState = Get<InputControl>("Player").crouchHold = Walker.jumpBtn = true;
		// Only the player's collider starts climbing; the lean collider is ignored.
		Run("send Ladder OnTriggerStay LeanCollider");
		Assert.False(Walker.climbing);
		Run("send Ladder OnTriggerStay Player");
		// Starting to climb also clears crouching.
		Assert.True(Walker.climbing && Walker.noClimbingSfx);
		Assert.False(Walker.crouchState);
		Walker.crouchState = true;
		Walker.inputY = 0.5f;
		// With vertical input of 0.5, a further stay leaves crouchState set.
		Run("send Ladder OnTriggerStay Player");
		Assert.True(Walker.crouchState);
		float time = Time.time;
		Run("send Ladder OnTriggerExit Player");
		// Leaving the ladder puts the land start a quarter second after the current time and
		// clears climbing, jump and the sound flag.
		Assert.Equal(time + 0.25f, Walker.landStartTime);
		Assert.False(Walker.climbing || Walker.jumpBtn || Walker.noClimbingSfx);
	}

	[Fact]
	public void LeanColliderDamageReachesThePlayer()
	{
		// Damage sent to the lean collider reaches FPSPlayer, leaving 75 hit points after 25
		// damage.
		Run("scene Level", "send LeanCollider ApplyDamage 25");
		Assert.Equal(75, Get<FPSPlayer>("Player").hitPoints);
	}
}
