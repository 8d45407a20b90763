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
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string host = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		var http = new HttpListener();
		http.Prefixes.Add(host + "/");
		http.Start();
		WWW.redirectHost = host;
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
		for (int i = 0; i < 500 && !done(); i++)
		{
			Player.Run(1);
			Thread.Sleep(10);
		}
	}

	static void Game(string name)
	{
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
		Assert.Equal(new[] { "Drive Motors 2", "Traffic Nations 2" }, Offers());
		PlayerPrefs.SetString("cross_offers", "not json");
		Assert.Empty(Offers());
		PlayerPrefs.SetString("cross_offers", "[1]");
		Assert.Throws<InvalidCastException>(() => Offers());
	}

	[Fact]
	public void CrossOfferDownloadReplacesTheCacheAndAFailureKeepsIt()
	{
		Game("Program");
		using (Serve(200, "[{\"name\": \"Other\", \"bundle\": \"market://details?id=other\"}]"))
		{
			CrossOfferManager.Init();
			Until(() => PlayerPrefs.HasKey("cross_offers"));
		}
		Assert.Equal(new[] { "Other" }, Offers());
		bool probed = false;
		using (Serve(500, "[]"))
		{
			CrossOfferManager.Init();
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
		Assert.Equal("|1|2", PlayerPrefs.GetString("NOTIFICATIONS_ANDROID"));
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
		GameSystem.setSeed(4);
		Assert.Equal(new[] { 1, 1, 1 }, Enumerable.Range(0, 3).Select(i => GameSystem.RandomRange(0, 2)));
	}

	static GameObject Part(string name, Transform parent, float x, params Material[] materials)
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.position = new Vector3(x, 0f, 0f);
		go.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new[] { Vector3.zero, Vector3.up, Vector3.right }, triangles = new[] { 0, 1, 2 } };
		go.AddComponent<MeshRenderer>().sharedMaterials = materials;
		return go;
	}

	[Fact]
	public void StaticBatchingMergesPerMaterialAndSkipsIgnoredAndMultiMaterial()
	{
		Material red = new Material { name = "red" }, blue = new Material { name = "blue" };
		var root = new GameObject("Root").transform;
		var store = new GameObject("Store").transform;
		Part("A", root, 0f, red);
		Part("B", root, 5f, red);
		Part("C", root, 0f, blue);
		var ignored = Part("Ignored", root, 0f, red);
		ignored.AddComponent<StaticBatchingIgnore>();
		Part("Under", ignored.transform, 0f, red);
		Part("Multi", root, 0f, red, blue);
		StaticBatching.Batch(root.gameObject, store);
		Engine.Step(0.02f);

		var merged = store.GetComponentsInChildren<MeshFilter>().ToDictionary(f => f.GetComponent<MeshRenderer>().sharedMaterial.name, f => f.sharedMesh);
		Assert.Equal(new[] { "blue", "red" }, merged.Keys.OrderBy(k => k));
		Assert.Equal(new[] { Vector3.zero, Vector3.up, Vector3.right, new Vector3(5f, 0f, 0f), new Vector3(5f, 1f, 0f), new Vector3(6f, 0f, 0f) }.OrderBy(v => v.x).ThenBy(v => v.y), merged["red"].vertices.OrderBy(v => v.x).ThenBy(v => v.y));
		Assert.Equal(new[] { "Ignored", "Under", "Multi" }, root.GetComponentsInChildren<MeshRenderer>().Select(r => r.name));
	}

	[Fact]
	public void DynamicBatchingSplitsIntoChunksKeepingEveryTriangle()
	{
		var strip = new Mesh { vertices = Enumerable.Range(0, 302).Select(i => new Vector3(i / 2, i % 2, 0f)).ToArray(), triangles = Enumerable.Range(0, 300).SelectMany(t => new[] { t, t + 1, t + 2 }).ToArray() };
		var go = new GameObject("Strip");
		go.AddComponent<MeshFilter>().sharedMesh = strip;
		go.AddComponent<MeshRenderer>().sharedMaterial = new Material();
		var chunks = new DynamicBatchingItem { root = go, maxVertices = 100 }.Batch().Select(c => c.GetComponent<MeshFilter>().sharedMesh).ToList();

		Assert.True(chunks.Count > 3);
		Assert.All(chunks, c => Assert.InRange(c.vertexCount, 1, 100));
		Assert.Equal(strip.triangles.Select(i => strip.vertices[i]), chunks.SelectMany(c => c.triangles.Select(i => c.vertices[i])));
		Assert.Null(go.GetComponent<MeshFilter>());
	}
}
