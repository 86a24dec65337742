/*
 * Checks the cross-promotion panel against the three-game list written by GameTest.
 * host.promotion.percentage decides between the newest game and an older one, and
 * host.promotion.portrait decides which image orientation is wanted. Missing, empty or self-only
 * lists must finish without showing the panel. The panel's messages show it, hide it, close it and
 * open the store link.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CrossPromotionTests : GameTest
{
	static CrossPromotion Promotion => Object.FindObjectOfType<CrossPromotion>();

	/// <summary>
	/// Closing and showing again makes the promotion choose once more; the short wait lets the
	/// chosen image load before anything is read.
	/// </summary>
	void Reload()
	{
		Run("send CrossPromotion CloseCrossPromotion", "send CrossPromotion showCrossPromotion", "wait 0.1");
	}

	[Fact]
	public void TheNewestGameShowsNewWithItsPortraitImageAndFrameColour()
	{
		// At 100 the newest game, id 3 and last in the list, is chosen: it shows NEW, its portrait
		// image and the #FF0000 frame colour of that image.
		host.promotion.percentage = 100;
		Run("wait 0.1");
		Assert.True(Shown("Panel_CrossPromotion"));
		Assert.Equal("NEW", Label("Corner"));
		var image = Get<Image>("Background").sprite.texture;
		Assert.Equal((9, 16), (image.width, image.height));
		Assert.Equal(new Color(1, 0, 0, 1), Get<Image>("Tag").color);
		Assert.Equal(new Color(1, 0, 0, 1), Get<Image>("Frame").color);
		Assert.False(Promotion.CrossPromotion_Finished);
	}

	[Fact]
	public void AnOlderGameShowsItsPriceAndThisGameIsNeverChosen()
	{
		// At 0, all twenty choices land on game 2, never on this game (id 1) and never on the
		// newest one.
		host.promotion.percentage = 0;
		for (int i = 0; i < 20; i++)
		{
			Reload();
			Assert.Equal("$0.99", Label("Corner"));
		}
		Assert.Equal(new Color(0, 0, 1, 1), Get<Image>("Frame").color);
	}

	[Fact]
	public void WithoutAnImageOfTheWantedOrientationTheFirstIsTaken()
	{
		host.promotion.percentage = 100;
		// No image has portrait 2, so the first image is used: the landscape one with frame colour
		// #FFFF00.
		host.promotion.portrait = 2;
		Reload();
		var image = Get<Image>("Background").sprite.texture;
		Assert.Equal((16, 9), (image.width, image.height));
		Assert.Equal(new Color(1, 1, 0, 1), Get<Image>("Tag").color);
	}

	[Fact]
	public void AMissingOrEmptyListOrOneOfOnlyThisGameWarnsAndFinishes()
	{
		// The three cases are a file that does not exist, a list with no games, and a list holding
		// only this game's id.
		foreach (var (list, json) in new[] { ("missing.json", "{}"), ("games.json", "{}"), ("games.json", "{\"games\": [{\"id\": 1}]}") })
		{
			WriteList(json);
			host = new Host(Url(list));
			// Run inside a task with a five-second limit, so a load that never ends fails the test
			// instead of hanging it.
			Assert.True(System.Threading.Tasks.Task.Run(() => Run("wait 0.1")).Wait(5000));
			Assert.True(Promotion.CrossPromotion_Finished);
			Assert.False(Shown("Panel_CrossPromotion"));
		}
		Assert.Contains("Warning: Load json file error: ", Output);
		Assert.Contains("Warning: JSON Parsing returned null", Output);
	}

	[Fact]
	public void PanelControlsShowHideCloseAndOpenTheStore()
	{
		host.promotion.percentage = 100;
		Run("send CrossPromotion hideCrossPromotionAfterLoading", "wait 0.1");
		Assert.False(Shown("Panel_CrossPromotion"));
		Run("send CrossPromotion showCrossPromotion");
		Assert.True(Shown("Panel_CrossPromotion"));
		Run("send CrossPromotion OpenPlatformStore");
		// The link is built from the playStoreID of game 3.
		Assert.Contains("OpenURL market://details?id=com.example.game3", Output);
		Run("send CrossPromotion CloseCrossPromotion");
		Assert.False(Shown("Panel_CrossPromotion"));
		Assert.True(Promotion.CrossPromotion_Finished);
		// This only sets the static flag; the next showCrossPromotion then shows the panel again
		// after it was closed.
		Run("send CrossPromotion showCrossPromotionAfterLoading");
		Assert.True(CrossPromotion.showCrossPromotionPanel);
		Run("send CrossPromotion showCrossPromotion", "wait 0.1");
		Assert.True(Shown("Panel_CrossPromotion"));
	}
}
