using UnityEngine;
using Xunit;

public class MenuTests : Scene
{
	[Fact]
	public void M1_IntroLoadsItsSceneOnceItsTimeHasPassed()
	{
		timedLoadLevel intro = Obj("Intro").AddComponent<timedLoadLevel>();
		intro.time = 2;
		intro.level = 1;
		Host.Frame(0.1f);
		Host.Run(1.9f, 0.1f);
		Assert.Equal(0, Application.loadedLevel);
		Host.Run(0.2f, 0.1f);
		Assert.Equal(1, Application.loadedLevel);
	}
}
