/*
 * Tests that drive GUI and system components the way the engine would, through messages, frames
 * and pointer clicks. Tests start the game with Boot or Engine.Reset, issue console commands with
 * Play, step the loop with Engine.Frame, and write private fields by name with ConsolePlayer.Set.
 * Each test then checks displayed text, object hierarchy or render-texture state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityQuest;
using Xunit;

/// <summary>The GUI and system components, driven as Unity drives them: messages, frames and clicks.</summary>
public class SystemTests : GameTest
{
	/// <summary>Builds an object as a scene would: fields set before it wakes.</summary>
	static T SceneObject<T>(params (string field, object value)[] fields) where T : Component
	{
		var obj = new GameObject(typeof(T).Name);
		// The object stays inactive while the component is added, which delays its wake-up until
		// SetActive(true), so it sees the fields set in the loop.
		obj.SetActive(false);
		var component = obj.AddComponent<T>();
		foreach (var (field, value) in fields)
		{
			ConsolePlayer.Set(component, field, value);
		}
		obj.SetActive(true);
		return component;
	}

	[Fact]
	public void InfoBarShowsTheHoveredNameAndHidesWhileBlocked()
	{
		Boot(null, ToOffice);
		Assert.Contains("Info bar: ", Play("show"));
		Play("hover Globe");
		Assert.Contains("Info bar: Globe", Play("show"));
		// Clicking the Couch hotspot should start a blocking action; one frame later the info bar
		// is expected to have no text child.
		SystemQuest.Click(R.Current.GetHotspot("Couch"), false);
		Engine.Frame();
		Assert.Null(G.InfoBar.Instance.GetComponentInChildren<QuestText>());
	}

	[Fact]
	public void InventoryItemsAreClickedThroughTheirGuiItems()
	{
		var lines = Boot(null, Then(ToOffice, "use Exit", "use Note", "use Window", "use RoboDog"));
		Assert.Contains("[inventory: RoboDog]", lines);
		var item = G.Inventory.Instance.transform.GetChild(0).gameObject;
		// A right click carries pointerPress so the item counts as the pressed object, and "wait
		// 0" lets the queued description line play.
		item.GetComponent<GuiInventoryItem>().OnPointerClick(new PointerEventData { button = PointerEventData.InputButton.Right, pointerPress = item });
		Play("wait 0");
		Assert.Contains("Jon: It's Button, the lovable robopup!", Player.Lines.Skip(lines.Count));
		// A left click picks up the item, so the next "use Globe" applies the RoboDog to the
		// globe.
		item.GetComponent<GuiInventoryItem>().OnPointerClick(new PointerEventData { button = PointerEventData.InputButton.Left, pointerPress = item });
		Assert.Contains("Jon: That don't need a brick sized object thrown through it", Play("use Globe"));
	}

	[Fact]
	public void ToolbarQuitTextIsSetWhenTheTitleIsLeft()
	{
		Boot(null, ToOffice);
		Assert.Equal("Quit", G.Toolbar.Instance.GetComponentInChildren<QuestText>().text);
	}

	[Fact]
	public void SecondSystemMainDestroysItself()
	{
		Boot(null);
		var first = SystemMain.Instance;
		// Assert.False on a component is false once Unity has destroyed it, so the duplicate must
		// remove itself, and the first instance keeps its four children.
		var second = SceneObject<SystemMain>(("m_systems", new List<Component> { SystemQuest.Get }));
		Assert.False(second);
		Assert.Same(first, SystemMain.Instance);
		Assert.Equal(4, first.transform.childCount);
	}

	[Fact]
	public void SystemGameBlowsWindAndSpawnsParticles()
	{
		Engine.Reset();
		var camera = new GameObject("Camera").AddComponent<Camera>();
		// OceanParticle is a non-public nested type, so it is reached by reflection, and the list
		// is built through MakeGenericType so its type matches the field.
		var particleType = typeof(SystemGame).GetNestedType("OceanParticle", System.Reflection.BindingFlags.NonPublic);
		var particle = Activator.CreateInstance(particleType);
		ConsolePlayer.Set(particle, "m_prefab", Engine.Prefab("Leaf"));
		var particles = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(particleType));
		particles.Add(particle);
		var game = SceneObject<SystemGame>(("m_gameCamera", camera), ("m_particles", particles));
		for (int i = 0; i < 100; ++i)
		{
			Engine.Frame();
		}
		// The wind values are compared to one decimal place after 100 frames.
		Assert.Equal(81.9f, SystemGame.GetWindVelocity().x, 1);
		Assert.Equal(-57.4f, SystemGame.GetWindVelocity().y, 1);
		Assert.True(game.transform.childCount >= 2);
		Assert.Equal("Leaf(Clone)", game.transform.GetChild(0).name);
	}

	[Fact]
	public void ConstantsAreKeptAcrossLoads()
	{
		Boot(null);
		Assert.True(Constants.Get.keptOnLoad);
	}

	[Fact]
	public void PixelBoyShrinksTheFrameToItsBuffer()
	{
		Boot(null);
		// A 1920×1080 target is expected to be drawn from a 480×270 point-filtered buffer (a
		// quarter of each side), which itself comes from a full-width 1920 frame.
		var screen = Camera.main.targetTexture = new RenderTexture(1920, 1080, 24);
		Engine.Frame();
		Assert.Equal((480, 270, FilterMode.Point), (screen.blitSource.width, screen.blitSource.height, screen.blitSource.filterMode));
		Assert.Equal(1920, screen.blitSource.blitSource.width);
	}

	[Fact]
	public void Nokia3310SizesItsPixelsFromTheCamera()
	{
		Engine.Reset();
		var camera = new GameObject("Camera").AddComponent<Camera>();
		camera.targetTexture = new RenderTexture(1920, 1080, 24);
		var effect = camera.gameObject.AddComponent<EffectNokia3310>();
		ConsolePlayer.Set(effect, "m_shader", new Shader());
		Engine.Frame();
		// sizeX is sizeY scaled by the aspect ratio: 0.1 × 1080 / 1920 = 0.05625.
		Assert.Equal(0.1, camera.targetTexture.blitMaterial.GetFloat("sizeY"), 0.0001);
		Assert.Equal(0.05625, camera.targetTexture.blitMaterial.GetFloat("sizeX"), 0.0001);

		var plain = new GameObject("Plain").AddComponent<Camera>();
		plain.targetTexture = new RenderTexture(1920, 1080, 24);
		// No shader is assigned here, so the effect should disable itself and the frame should be
		// copied without a material.
		var disabled = plain.gameObject.AddComponent<EffectNokia3310>();
		Engine.Frame();
		Assert.Null(plain.targetTexture.blitMaterial);
		Assert.NotNull(plain.targetTexture.blitSource);
		Assert.False(disabled.enabled);
	}

	[Fact]
	public void GUIContainAllFitsTheActiveRenderers()
	{
		Engine.Reset();
		GameObject Art(float minX, float minY, float maxX, float maxY)
		{
			var obj = new GameObject("Art");
			var bounds = new Bounds();
			bounds.SetMinMax(new Vector3(minX, minY), new Vector3(maxX, maxY));
			obj.AddComponent<Renderer>().bounds = bounds;
			return obj;
		}
		var hidden = Art(-50, -50, 50, 50);
		hidden.SetActive(false);
		// The inactive 100-wide art is ignored. X spans 0..3, plus left and right padding of 1
		// each, giving 5. Y spans 0..2, plus top padding of 1, giving 3.
		var box = SceneObject<GUIContainAll>(("m_containX", new[] { Art(0, 0, 3, 1), hidden }), ("m_containY", new[] { Art(0, 0, 1, 2) }), ("m_paddingLeft", 1f), ("m_paddingRight", 1f), ("m_paddingTop", 1f));
		Assert.Equal(new Vector3(5, 3, 0), box.transform.localScale);
	}
}
