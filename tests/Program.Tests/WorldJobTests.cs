/*
 * Plays scenes frame by frame to check world behaviour: menu traffic, timed and input-driven scene
 * loads, garage camera control and zoom, race camera shake, road bending and visual effects, sign
 * animation and mesh batching. Tests load a scene and act through Do commands or direct component
 * calls. After a set wait they compare transforms, shader globals, material values or component
 * state. Waits are in game seconds, so the expected positions and angles follow from the speeds
 * the assertions imply.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class WorldJobTests : GameTest
{
	[Fact]
	public void MenuTrafficDrivesTheLanesAndIsDespawnedAtTheEnd()
	{
		Load(Constants.Scenes.MENU);
		var traffic = MenuTrafficGenerator.instance;
		FakeMobCar oncoming = traffic.lastFrontMobCar, ahead = traffic.lastMobCar;
		// Oncoming traffic uses the lane at x = -2, and same-direction traffic the lane at x = 2.
		Assert.Equal(-2f, oncoming.transform.position.x, 3);
		Assert.Equal(2f, ahead.transform.position.x, 3);
		float z = ahead.transform.position.z;
		Do("wait 1");
		// The car ahead moves about 15 units in one second.
		Assert.InRange(ahead.transform.position.z - z, 14f, 16f);
		Do("wait 2.5");
		// By 3.5 s the oncoming car has been deactivated and removed from carList, while the car
		// ahead is still listed.
		Assert.False(oncoming.gameObject.activeSelf);
		Assert.DoesNotContain(oncoming, traffic.carList);
		Assert.Contains(ahead, traffic.carList);
	}

	[Fact]
	public void ScenesLoadOnTimeTapClickAndRestart()
	{
		Load(Constants.Scenes.MENU);
		var kept = new GameObject("Kept");
		kept.AddComponent<DontDestroy>();
		var timed = new GameObject("Timed").AddComponent<LoadLevelTime>();
		timed.levelName = Constants.Scenes.MAP_MENU;
		// With a 1 s delay the scene is still the menu at 0.5 s and has changed by 1.5 s.
		timed.delay = 1f;
		Do("wait 0.5");
		Assert.Equal(Constants.Scenes.MENU, Application.loadedLevelName);
		Do("wait 1");
		Assert.Equal(Constants.Scenes.MAP_MENU, Application.loadedLevelName);

		var restart = new GameObject("Restart");
		// The object stays inactive while its components are added and is then activated, so they
		// all start together.
		restart.SetActive(false);
		restart.AddComponent<LoadLevelOnTBTap>().tbTap = restart.AddComponent<TBTap>();
		restart.AddComponent<LoadLevelOnClick>();
		restart.AddComponent<RestartLevelName>();
		restart.SetActive(true);
		Do("wait 0.1");
		// After a frame RestartLevelName has filled the click target with the current scene name.
		Assert.Equal(Constants.Scenes.MAP_MENU, restart.GetComponent<LoadLevelOnClick>().levelName);
		Do("tap Restart");
		// The tap loads a scene through Loading, which destroys Restart, and Unity's overloaded ==
		// reports a destroyed object as null.
		Assert.True(restart == null);
		Assert.Equal(Constants.Scenes.MAP_MENU, Loading.sceneName);
		Do("click Back");
		Assert.Equal(Constants.Scenes.MENU, Application.loadedLevelName);
		// DontDestroy keeps this object across both scene loads.
		Assert.True(kept != null);

		Advertisement.ready = false;
		Do("click Play");
		Race first = DataModel.RaceManager.CurrentRace;
		// A reload button starts a new race in the city scene and finishes the one that was
		// running.
		new GameObject("Again").AddComponent<StartRaceButton>().reload = true;
		Do("click Again");
		Assert.Equal(Constants.Scenes.CITY_DAY, Application.loadedLevelName);
		Assert.NotSame(first, DataModel.RaceManager.CurrentRace);
		Assert.Equal(RaceState.Finished, first.Status);
	}

	[Fact]
	public void GarageCameraTurnsSpringsBackAndZooms()
	{
		Load(Constants.Scenes.CAR_SHOP);
		var orbit = Find<cameraOrbitGarage>("MainCamera");
		var turntable = Find<cameraOrbitGarage_360>("TurntableCamera");
		var view = Player.Find("CarsRoot/ViewTarget").transform;
		Vector3 viewStart = view.localPosition;
		float x0 = orbit.x, turn0 = turntable.x;
		Do("drag 1000 0");
		Do("wait 1");
		// A 1000-pixel drag stops at xMaxLimit, while the turntable turns 20 degrees and the view
		// target moves.
		Assert.Equal(x0 + orbit.xMaxLimit, orbit.x, 3);
		Assert.Equal(turn0 + 20f, turntable.x, 3);
		Assert.NotEqual(viewStart, view.localPosition);
		Do("drag -1000 0");
		Do("wait 1");
		Do("drag -10 0");
		Assert.InRange(orbit.x, x0 - 2 * orbit.xMinLimit, x0);

		var camera = Camera.main;
		var top = Player.Find("TopPanel");
		Do("click Zoom");
		Do("wait 1.5");
		Assert.False(top.activeSelf);
		// Zooming hides the top panel and narrows the field of view to 23; pinching back restores
		// 24 and the panel.
		Assert.Equal(23f, camera.fieldOfView, 3);
		Do("pinch -100");
		Do("wait 1.5");
		Assert.True(top.activeSelf);
		Assert.Equal(24f, camera.fieldOfView, 3);

		var preview = Find<Camera>("PreviewCamera");
		// The preview rect follows the main camera's screen points for (0,0,0) and (2,-1,0). Its y
		// is the lower point's height fraction and its width the horizontal span fraction, and its
		// orthographic size equals its height.
		Vector3 tl = camera.WorldToScreenPoint(Vector3.zero), br = camera.WorldToScreenPoint(new Vector3(2f, -1f, 0f));
		Assert.Equal(br.y / Screen.height, preview.rect.y, 3);
		Assert.Equal((br.x - tl.x) / Screen.width, preview.rect.width, 3);
		Assert.Equal(preview.rect.height, preview.orthographicSize, 3);
	}

	[Fact]
	public void RaceCameraShakesAndSignFacesTheCamera()
	{
		Load(Constants.Scenes.MENU);
		var sign = Player.Find("Sign").transform;
		Camera.main.transform.position = new Vector3(10f, 5f, 0f);
		Do("wait 0.1");
		// With the camera at (10,5,0) the sign turns to yaw 90 but keeps pitch 0, so it faces the
		// camera only around the vertical axis.
		Assert.Equal(90f, sign.eulerAngles.y, 1);
		Assert.Equal(0f, sign.eulerAngles.x, 1);

		Advertisement.ready = false;
		Do("click Play");
		var shake = Player.Find("MainCamera/Shake").transform;
		var follow = Find<CamSmoothFollow>("MainCamera");
		shake.localPosition = new Vector3(0f, 0.5f, 0f);
		Player.Run(1);
		// The follow camera adds the shake child's offset to its own last position each frame.
		Assert.Equal(follow.myLastPos + new Vector3(0f, 0.5f, 0f), follow.transform.localPosition);
	}

	[Fact]
	public void RaceRoadBendsAndEffectsRun()
	{
		Load(Constants.Scenes.MENU);
		Advertisement.ready = false;
		Do("click Play");
		Do("drive 20");
		// Driving sets the bend offset to 100. After 31 s the sideways bend has reached a size of
		// 70, and the offset lies between its ends.
		Assert.Equal(100f, Shader.GetGlobalFloat("_BendOffset"));
		Do("wait 31");
		Assert.Equal(70f, Mathf.Abs(Shader.GetGlobalFloat("_BendX")));
		Assert.InRange(Shader.GetGlobalFloat("_BendOffset"), 0.1f, 99f);
		Find<ShaderBend>("Road").SetX(-70f);
		Do("wait 17");
		// 17 s after SetX(-70) the sideways bend is back within 1 of zero.
		Assert.InRange(Shader.GetGlobalFloat("_BendX"), -1f, 0f);

		Assert.False(Player.Find("Effects").transform.Find("Smoke").gameObject.activeSelf);
		var mirror = Player.Find("Effects/Mirror").renderer.material;
		Assert.InRange(mirror.GetFloat("_NomralMix"), 0.01f, 1f);
		var water = Player.Find("Effects/Water").renderer.material;
		// The water offset centres the scaled texture, so a scale of 0.8 gives an offset of (1 -
		// 0.8) / 2 = 0.1.
		Assert.Equal((1f - water.mainTextureScale.x) / 2f, water.mainTextureOffset.x, 4);
		Assert.InRange(water.mainTextureScale.x, 0.5f, 0.999f);
		var mirrorCamera = Find<Camera>("Effects/MirrorCamera");
		// The mirror camera renders into a 256-wide texture that is also the material's main
		// texture.
		Assert.Same(mirrorCamera.targetTexture, mirrorCamera.GetComponent<setRenterTextureMipmaps>().mat.mainTexture);
		Assert.Equal(256, mirrorCamera.targetTexture.width);
		Assert.Equal(0.1f, Player.Find("Car/Shadow").transform.position.y, 3);

		var flare = Find<LensFlare>("Headlight");
		var lamp = flare.GetComponent<flaresManager>();
		// With lightSpot at PI/2 and brightness capped at 0.5, the flare is off while the light
		// points away, and on at nearly 0.5 once it faces the camera.
		lamp.lightSpot = Mathf.PI / 2;
		lamp.maxBrightness = 0.5f;
		Player.Run(1);
		Assert.False(flare.enabled);
		flare.transform.LookAt(Camera.main.transform);
		Player.Run(1);
		Assert.True(flare.enabled);
		Assert.InRange(flare.brightness, 0.45f, 0.5f);

		// Closing disables the parent, so the whole Popup goes inactive.
		Find<disableParentTransform>("Popup/Close").DisableGameObjectEvent();
		Assert.False(Player.Find("Hud").transform.Find("Popup").gameObject.activeSelf);
	}

	[Fact]
	public void SignPartsTurnAndCarInfoSwapsThePanels()
	{
		Load(Constants.Scenes.MENU);
		Transform wheel = Player.Find("Sign/Wheel").transform, logo = Player.Find("Sign/Logo").transform, spinner = Player.Find("Sign/Spinner").transform;
		float wheelZ = wheel.localEulerAngles.z, logoY = logo.localEulerAngles.y;
		Do("wait 1");
		// In one second the wheel turns 90 degrees and the logo 45. The spinner moves in
		// 22.5-degree steps and ends between 60 and 120.
		Assert.Equal(90f, wheel.localEulerAngles.z - wheelZ, 1);
		Assert.Equal(45f, logo.localEulerAngles.y - logoY, 1);
		Assert.Equal(Mathf.RoundToInt(spinner.localEulerAngles.z / 22.5f) * 22.5f, spinner.localEulerAngles.z, 2);
		Assert.InRange(spinner.localEulerAngles.z, 60f, 120f);

		Load(Constants.Scenes.CAR_SHOP);
		var scroll = Player.Find("Garage/Scroll");
		// CarInfo swaps the scroll panel for the info panel.
		Do("click CarInfo");
		Assert.False(scroll.activeSelf);
		Assert.True(Player.Find("Garage/Info").activeSelf);
	}

	[Fact]
	public void BatchersMergeAndSplitBuiltMeshes()
	{
		var root = new GameObject("Props");
		var paint = new Material();
		for (int i = 0; i < 2; i++)
		{
			var part = new GameObject("Part" + i);
			part.transform.parent = root.transform;
			part.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new[] { Vector3.zero, Vector3.up, Vector3.right }, triangles = new[] { 0, 1, 2 } };
			part.AddComponent<MeshRenderer>().sharedMaterial = paint;
		}
		StaticBatching.Batch(root);
		Engine.Step(0.02f);
		var merged = Assert.Single(root.GetComponentsInChildren<MeshFilter>());
		Assert.Single(root.GetComponentsInChildren<MeshRenderer>());
		// Two one-triangle parts with one material merge into a single filter and renderer with 6
		// vertices and the shared material.
		Assert.Equal(6, merged.sharedMesh.vertexCount);
		Assert.Same(paint, merged.GetComponent<MeshRenderer>().sharedMaterial);

		var big = new GameObject("Big");
		big.transform.localScale = new Vector3(2f, 2f, 2f);
		var lamp = new GameObject("Lamp").transform;
		lamp.parent = big.transform;
		lamp.localPosition = Vector3.up;
		// The mesh has 200 vertices and 198 triangles (t, t+1, t+2 for t from 0 to 197, so 594
		// indices) with two bindposes, and dynamic batching splits it into two chunks.
		big.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new Vector3[200], boneWeights = new BoneWeight[200], bindposes = new Matrix4x4[2], triangles = Enumerable.Range(0, 198).SelectMany(t => new[] { t, t + 1, t + 2 }).ToArray() };
		big.AddComponent<MeshRenderer>().sharedMaterial = paint;
		DynamicBatching.Batch(big);
		var chunks = big.GetComponentsInChildren<MeshFilter>();
		Assert.Equal(2, chunks.Length);
		// No index is lost, and every chunk keeps both bindposes.
		Assert.Equal(198 * 3, chunks.Sum(c => c.sharedMesh.triangles.Length));
		Assert.All(chunks, c => Assert.Equal(2, c.sharedMesh.bindposes.Length));
		// The lamp keeps its world position of (0,2,0), which is its local up position times the
		// scale of 2, but its world scale ends at 1.
		Assert.Equal(new Vector3(0f, 2f, 0f), lamp.position);
		Assert.Equal(Vector3.one, lamp.lossyScale);
	}
}
