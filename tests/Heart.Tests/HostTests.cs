/*
 * Checks that the start scene builds without error lines and shows the healthy entry, that the
 * host command "frames 10" advances exactly ten frames, and that "quit" returns false.
 */
using UnityEngine;
using Xunit;

public class HostTests {
	[Fact]
	public void StartSceneIsBuiltAndFramesRunThroughIt(){
		Sim.Start(DioramaInfo.startScene);
		int frame = Time.frameCount;
		Assert.True(Host.Command("frames 10"));
		Assert.Equal(frame + 10, Time.frameCount);
		Assert.Equal(DioramaInfo.startScene, Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("GlobalControl"));
		Assert.Contains(Player.controls, c => c.text == Language.actualCoreLanguage.GetTerm(DioramaInfo.TERM_HEALTHY).title);
		Assert.DoesNotContain(Sim.Trace, l => l.StartsWith("error:"));
		Assert.False(Host.Command("quit"));
	}
}
