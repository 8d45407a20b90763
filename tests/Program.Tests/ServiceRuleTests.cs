using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class ServiceRuleTests : GameTest
{
	/// <summary>Answers every request with status and body on a free local port that WWW.redirectHost points at.</summary>
	internal static HttpListener Serve(int status, string body)
	{
		// Binding to port 0 lets the OS pick a free port, and the probe is stopped so HttpListener
		// can take that port.
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string host = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		var http = new HttpListener();
		http.Prefixes.Add(host + "/");
		http.Start();
		WWW.redirectHost = host;
		// Background loop that answers each request with the same status and body while the
		// listener is listening.
		Task.Run(async () =>
		{
			while (http.IsListening)
			{
				var context = await http.GetContextAsync();
				context.Response.StatusCode = status;
				var bytes = Encoding.UTF8.GetBytes(body);
				context.Response.OutputStream.Write(bytes, 0, bytes.Length);
				context.Response.Close();
			}
		});
		return http;
	}

	/// <summary>Runs frames until done (a download ended), at most a few seconds.</summary>
	internal static void Until(Func<bool> done)
	{
		// Runs up to 500 rounds of one frame plus a 10 ms sleep, about five seconds plus frame
		// time. On timeout it returns without failing, leaving the caller's assertions to catch
		// it.
		for (int i = 0; i < 500 && !done(); i++)
		{
			Player.Run(1);
			Thread.Sleep(10);
		}
	}

	static void Game(string name)
	{
		// Installs a Configurator whose only configuration matches the current bundle and carries
		// the given name as the running game's name.
		new GameObject("Game").AddComponent<Configurator>().configurations = new List<Configuration> { new Configuration { bundleID = CurrentBundle.id, name = name } };
	}

	static string[] Offers()
	{
		return CrossOfferManager.Offers.Select(o => o.name).ToArray();
	}

	[Fact]
	public void CrossOffersDropTheRunningGameAndBadText()
	{
		Game("Airborne Driver 2");
		// The offer named as the running game is dropped from the list, and unreadable cached text
		// under cross_offers gives an empty list.
		Assert.Equal(new[] { "Drive Motors 2", "Traffic Nations 2" }, Offers());
		PlayerPrefs.SetString("cross_offers", "not json");
		Assert.Empty(Offers());
	}

	[Fact]
	public void CrossOfferDownloadReplacesTheCacheAndAFailureKeepsIt()
	{
		Game("Program");
		using (Serve(200, "[{\"name\": \"Other\", \"bundle\": \"market://details?id=other\"}]"))
		{
			CrossOfferManager.Init();
			// A successful download writes the cross_offers cache, which then replaces the
			// built-in offers.
			Until(() => PlayerPrefs.HasKey("cross_offers"));
		}
		Assert.Equal(new[] { "Other" }, Offers());
		bool probed = false;
		using (Serve(500, "[]"))
		{
			CrossOfferManager.Init();
			// A second download goes through the same failing server, and its callback shows that
			// responses have been handled before the cache is checked for being unchanged.
			Loom.Download("http://probe.example/", null, r => probed = true);
			Until(() => probed);
		}
		Assert.Equal(new[] { "Other" }, Offers());
	}

	[Fact]
	public void AndroidPushIdsAreKeptReRegisteredAndCleared()
	{
		var push = new AndroidLocalPush();
		push.SchedulePush("a", "b", 60);
		push.SchedulePush("c", "d", DateTime.Now.AddHours(1));
		// Ids are stored with each one preceded by |, so two pushes give |1|2.
		Assert.Equal("|1|2", PlayerPrefs.GetString("NOTIFICATIONS_ANDROID"));
		// Engine.Reset clears the in-memory ids. A new AndroidLocalPush restores them from
		// PlayerPrefs, and ClearAllPushes empties both.
		Engine.Reset();
		Assert.Empty(ELANManager.notificationIds);
		push = new AndroidLocalPush();
		Assert.Equal(new[] { 1, 2 }, ELANManager.notificationIds);
		push.ClearAllPushes();
		Assert.Empty(ELANManager.notificationIds);
		Assert.Equal("", PlayerPrefs.GetString("NOTIFICATIONS_ANDROID"));
	}

	[Fact]
	public void KeyedRandomBumpsARepeatAndWrapsAndTheSeedRepeats()
	{
		// Seed 4 draws 1, 1, 1 from Range(0, 2): the third repeat of 1 is bumped to 2, which wraps to 0.
		GameSystem.setSeed(4);
		var first = Enumerable.Range(0, 3).Select(i => GameSystem.RandomRange(0, 2, "rule", 1)).ToArray();
		Assert.Equal(new[] { 1, 1, 0 }, first);
		// The same seed without a key yields the unbumped sequence, so the seed repeats and only
		// the keyed call changes the values.
		GameSystem.setSeed(4);
		Assert.Equal(new[] { 1, 1, 1 }, Enumerable.Range(0, 3).Select(i => GameSystem.RandomRange(0, 2)));
	}

	static GameObject Part(string name, Transform parent, params Material[] materials)
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		// One triangle with three vertices, so a merged mesh's vertex count shows how many parts
		// were combined.
		go.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new[] { Vector3.zero, Vector3.up, Vector3.right }, triangles = new[] { 0, 1, 2 } };
		go.AddComponent<MeshRenderer>().sharedMaterials = materials;
		return go;
	}

	[Fact]
	public void StaticBatchingSkipsIgnoredAndMultiMaterialRenderers()
	{
		Material red = new Material { name = "red" }, blue = new Material { name = "blue" };
		var root = new GameObject("Root").transform;
		var store = new GameObject("Store").transform;
		Part("A", root, red);
		var ignored = Part("Ignored", root, red);
		ignored.AddComponent<StaticBatchingIgnore>();
		Part("Under", ignored.transform, red);
		Part("Multi", root, red, blue);
		StaticBatching.Batch(root.gameObject, store);
		Engine.Step(0.02f);

		// Only A is combined into the store. Ignored and its child Under are skipped through
		// StaticBatchingIgnore, and Multi because it has two materials, so all three keep their
		// renderers under root.
		Assert.Equal(3, Assert.Single(store.GetComponentsInChildren<MeshFilter>()).sharedMesh.vertexCount);
		Assert.Equal(new[] { "Ignored", "Under", "Multi" }, root.GetComponentsInChildren<MeshRenderer>().Select(r => r.name));
	}
}
