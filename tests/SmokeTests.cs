using UnityEngine;
using Xunit;

public class SmokeTests : GameTest
{
	[Fact]
	public void BootReachesMainMenu()
	{
		Start("PlayButton");
		Assert.Equal("NomalGameSense", Application.loadedLevelName);
		Do("tap 0 0");
		Assert.Equal(99, Doc.userCoins);
	}
}
