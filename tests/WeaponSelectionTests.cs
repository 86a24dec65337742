/*
 * Checks the weapon selection screen: preview of the saved weapon, stat bars, lock and equipped
 * markers, prices of a locked weapon, buying with gold or cash, going to the store when funds are
 * too low, and hiding the 3D models on leaving. Weapons are objects named after the gun, with
 * child 0 as the lock overlay and child 1 as the equipped marker.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponSelectionTests : GameTest
{
	/// <summary>
	/// For each of the five stat bars, counts how many of its five pips have their first child
	/// active.
	/// </summary>
	static int[] Stats() => new[] { "Bullets", "FireRate", "Reload", "Magazine", "Headshot" }
		.Select(bar => Enumerable.Range(0, 5).Count(p => Child(bar, p, 0).gameObject.activeSelf)).ToArray();
	static bool PriceRows() => Shown("GoldIcon") && Shown("GoldPrice") && Shown("CashIcon") && Shown("CashPrice");
	static bool Locked(string weapon) => Child(weapon, 0).gameObject.activeSelf;
	static bool Equipped(string weapon) => Child(weapon, 1).gameObject.activeSelf;

	[Fact]
	public void OpeningPreviewsTheSavedWeapon()
	{
		// Weapon 3 is CQ16, so its model and stats are shown and it is marked as equipped.
		Run("pref Gold 10", "pref Cash 20", "pref Weapon3 Unlocked", "pref WeaponId 3", "click Weapon");
		Assert.Equal(("10", "20"), (Label("Gold"), Label("Cash")));
		Assert.True(Shown("CQ16Model"));
		Assert.Equal(new[] { 4, 4, 3, 5, 3 }, Stats());
		Assert.True(Equipped("CQ16"));
		Assert.False(Equipped("SCRifle"));
		Assert.False(Locked("CQ16") || Locked("SCRifle"));
		Assert.True(Locked("AMRifle"));
		// An unlocked weapon shows no price rows.
		Assert.False(Shown("GoldPrice") || Shown("GoldIcon") || Shown("CashPrice") || Shown("CashIcon"));
		Assert.True(GameObject.Find("WeaponSelection").GetComponent<WeaponSelection>().shop.GetComponent<StoreMenu>().ws);
	}

	[Fact]
	public void ALockedWeaponShowsItsPricesAndAnUnlockedOneIsEquipped()
	{
		// A locked weapon is previewed with its prices but leaves WeaponId at 1; clicking the
		// unlocked AMRifle then equips weapon 2.
		Run("pref Weapon2 Unlocked", "click Weapon", "click SMG3");
		Assert.True(Shown("SMG3Model"));
		Assert.False(Shown("SCRifleModel"));
		Assert.Equal(new[] { 3, 4, 4, 5, 5 }, Stats());
		Assert.Equal(("7500", "75000"), (Label("GoldAmount"), Label("CashAmount")));
		Assert.True(PriceRows());
		Assert.Equal("1", host.Pref("WeaponId"));
		Run("click AMRifle");
		Assert.Equal("2", host.Pref("WeaponId"));
		Assert.True(Equipped("AMRifle"));
		Assert.False(Equipped("SCRifle") || Shown("GoldPrice"));
	}

	[Fact]
	public void BuyingWithEnoughGoldOrCashUnlocksAndEquips()
	{
		Run("pref Gold 5000", "pref Cash 70000", "click Weapon", "click AMRifle", "click GoldPrice");
		// 5000 gold less the 4500 gold price leaves 500, and AMRifle is unlocked and equipped at
		// once.
		Assert.Equal(("500", "500"), (Label("Gold"), host.Pref("Gold")));
		Assert.Equal(("Unlocked", "2"), (host.Pref("Weapon2"), host.Pref("WeaponId")));
		Assert.False(Locked("AMRifle") || PriceRows());
		Assert.True(Equipped("AMRifle"));
		Run("click SMG", "click CashPrice");
		// 70000 cash less the 65000 cash price of SMG leaves 5000, and weapon 4 is unlocked and
		// equipped.
		Assert.Equal(("5000", "5000"), (Label("Cash"), host.Pref("Cash")));
		Assert.Equal(("Unlocked", "4"), (host.Pref("Weapon4"), host.Pref("WeaponId")));
		Assert.False(Locked("SMG"));
	}

	[Fact]
	public void BuyingWithTooLittleOpensTheStoreAndSpendsNothing()
	{
		// Both currencies are too low, and each is tried on a fresh host.
		foreach (var price in new[] { "GoldPrice", "CashPrice" })
		{
			host = new Host(Url("games.json"));
			Run("pref Gold 100", "pref Cash 100", "click Weapon", "click SMG", "click " + price);
			Assert.Equal((false, true, false), (Shown("WeaponSelection"), Shown("Store"), Shown("SMGModel")));
			// Read with a Locked default because a weapon that was never bought may have no pref
			// at all.
			Assert.Equal(("100", "100", "Locked"), (host.Pref("Gold"), host.Pref("Cash"), PlayerPrefs.GetString("Weapon4", "Locked")));
		}
	}

	[Fact]
	public void LeavingHidesTheModels()
	{
		// Leaving by either exit hides the weapon model along with the screen.
		Run("click Weapon", "click Cross");
		Assert.Equal((false, true, false), (Shown("WeaponSelection"), Shown("MainMenu"), Shown("SCRifleModel")));
		Run("click Weapon", "click Get");
		Assert.Equal((false, true, false), (Shown("WeaponSelection"), Shown("Store"), Shown("SCRifleModel")));
	}
}
