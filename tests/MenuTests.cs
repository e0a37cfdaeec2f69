using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void PlayOpensTheCarScreen()
	{
		Play("MainMenu", "click PlayButton");
		Assert.True(Shown("CarSelectionScreen"));
		Assert.False(Shown("MainMenuScreen"));
		Assert.False(Shown("RemoveAdsButton"));
		Assert.False(Shown("RestoreButton"));
	}
}
