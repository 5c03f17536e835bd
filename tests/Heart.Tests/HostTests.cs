using UnityEngine;
using Xunit;

public class HostTests {
	[Fact]
	public void StartSceneIsBuiltAndFramesRunThroughIt(){
		Sim.Start(DioramaInfo.startScene);
		Assert.True(Host.Command("frames 10"));
		Assert.Equal(DioramaInfo.startScene, Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("GlobalControl"));
		Assert.NotEmpty(Player.controls);
		Assert.DoesNotContain(Sim.Trace, l => l.StartsWith("error:"));
		Assert.False(Host.Command("quit"));
	}
}
