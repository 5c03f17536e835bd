/*
 * Checks the name and description the share entry passes to the Facebook dialog, read from log
 * lines in Sim.Trace. A local HttpListener serves the XML and WWW is redirected to it. Each test
 * waits until the download started by SocialLinkControl is done, then clicks the Facebook entry.
 * Missing, late or empty XML falls back to the scene's title and first paragraph, or to fixed
 * text.
 */
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class ShareTests {
	const string Fallback = "BodyXQ is the world's first interactive education program that enables you to travel inside the organs of the body and explore their functions.";

	// Serves XML (404 when null) at every path on a free loopback port, once HOLD is set if given, and
	// points the engine's WWW there.
	static HttpListener Serve(string xml, ManualResetEventSlim hold = null){
		// Binding to port 0 lets the system pick a free port, which is released again so the
		// HttpListener can take it.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Task.Run(() => {
			while (listener.IsListening) {
				try {
					HttpListenerContext c = listener.GetContext();
					// Blocks each response until hold is set, keeping the download unfinished.
					hold?.Wait();
					byte[] body = Encoding.UTF8.GetBytes(xml ?? "");
					c.Response.StatusCode = xml == null ? 404 : 200;
					c.Response.OutputStream.Write(body, 0, body.Length);
					c.Response.Close();
				} catch {
					return;
				}
			}
		});
		WWW.redirectHost = "http://127.0.0.1:" + port;
		return listener;
	}

	// The download SocialLinkControl started in Awake.
	static WWW Download() => (WWW)typeof(SocialLinkControl).GetField("facebookXmlData", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

	static void Share(string xml, LanguageTerm term = null){
		// The listener is disposed only after the download reports done, so the response has
		// arrived before the click.
		using (HttpListener listener = Serve(xml)) {
			Sim.Start(DioramaInfo.SCENE_COMPLETE_HEALTHY);
			Assert.True(SpinWait.SpinUntil(() => Download().isDone, 10000));
		}
		// An optional term replaces the info box's term; one frame lets the box take it up before
		// the click.
		if (term != null) {
			MainInfoBox.instance.languageTerm = term;
			Player.Frame();
		}
		Assert.True(Host.Click("Facebook"));
	}

	static void Dialog(string name, string description){
		Assert.Contains("log: facebook share dialog name: " + name, Sim.Trace);
		Assert.Contains("log: facebook share dialog description: " + description, Sim.Trace);
	}

	[Fact]
	public void ShareEntryWritesSceneTitleAndFirstParagraphWhenXmlCannotBeHad(){
		Share(null);
		LanguageTerm scene = Language.actualCoreLanguage.GetTerm(DioramaInfo.TERM_HEALTHY);
		Assert.NotEmpty(scene.sceneRelatedContent.paragraphs);
		Dialog(scene.title, scene.sceneRelatedContent.paragraphs[0].text);
		Assert.Contains("log: facebook share dialog link: http://www.anatomy-app.example", Sim.Trace);
	}

	[Fact]
	public void ShareBeforeTheDownloadEndsWritesTheDefaults(){
		using (ManualResetEventSlim hold = new ManualResetEventSlim())
		using (HttpListener listener = Serve("<FacebookData name=\"Heart\" description=\"Travel inside the heart.\" caption=\"\" />", hold)) {
			Sim.Start(DioramaInfo.SCENE_COMPLETE_HEALTHY);
			// Clicked before hold is set, so the share uses the scene defaults even though the XML
			// arrives later.
			Assert.True(Host.Click("Facebook"));
			hold.Set();
			Assert.True(SpinWait.SpinUntil(() => Download().isDone, 10000));
		}
		LanguageTerm scene = Language.actualCoreLanguage.GetTerm(DioramaInfo.TERM_HEALTHY);
		Dialog(scene.title, scene.sceneRelatedContent.paragraphs[0].text);
	}

	[Fact]
	public void ShareEntryWritesXmlNameAndDescriptionServedOnThisMachine(){
		Share("<FacebookData name=\"Heart\" description=\"Travel inside the heart.\" caption=\"\" />");
		Dialog("Heart", "Travel inside the heart.");
	}

	[Fact]
	public void EmptyXmlNameKeepsTitleAndEmptyDescriptionFallsBackToFixedText(){
		Share("<FacebookData name=\"\" description=\"\" caption=\"\" />", new LanguageTerm { title = "Scene title" });
		// The empty name keeps the given term's title, and the empty description uses the Fallback
		// text.
		Dialog("Scene title", Fallback);
	}
}
