/*
 * Exercises single components outside the game's own levels. Most tests build level 9 through
 * Level from bare objects made by Add, set public fields, then advance the engine with Frame, Wait
 * or Key and compare the result with elapsed game time or keys pressed. The first test instead
 * starts the full game and reloads levels, and the material test needs no level at all.
 */
using System;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using Xunit;

/// <summary>Components the levels do not use, each on objects of its own, run frame by frame.</summary>
public class ComponentTests : GameTest
{
	static T Add<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }

	[Fact]
	public void PersistentObjectsKeepTheirFirstCopyAcrossLevelLoads()
	{
		StartGame();
		LeaderboardData data = LeaderboardData.instance;
		GameSparksManager manager = GameObject.Find("GameSparksManager").GetComponent<GameSparksManager>();
		LoadLevel(1);
		LoadLevel(0);
		LeaderboardData laterData = Add<LeaderboardData>("LeaderboardData");
		GameSparksManager laterManager = Add<GameSparksManager>("GameSparksManager");
		// One frame runs after the second copies are added. The checks then need the duplicates
		// gone, while the first pair and LeaderboardData.instance survive both loads.
		Engine.Frame();
		Assert.True(data && manager);
		Assert.Same(data, LeaderboardData.instance);
		Assert.False(laterData);
		Assert.False(laterManager);
	}

	[Fact]
	public void CameraShakeDriftsBetweenRandomTargetsWithinItsBounds()
	{
		CameraShake shake = null;
		Level(() => {
			shake = Add<CameraShake>("Camera");
			shake.maxX = 5;
			shake.maxY = 2;
			shake.speed = 6;
			shake.transform.position = new Vector3(0, 0, -10);
		});
		Vector3[] seen = new Vector3[3];
		for (int i = 0; i < 3 * 300; i++)
		{
			Vector3 before = shake.transform.position;
			Engine.Frame();
			Vector3 p = shake.transform.position;
			Assert.InRange(p.x, -5f, 5f);
			Assert.InRange(p.y, -2f, 2f);
			Assert.Equal(-10f, p.z);
			// Integer division puts each frame into one of three slots: i from 0 to 299 goes to
			// seen[0]. Each slot ends up holding the last position of its 300 frames, and the
			// final check needs only one pair of slots more than 0.05 apart.
			seen[i / 300] = p;
		}
		Assert.True(Vector3.Distance(seen[0], seen[1]) > 0.05f || Vector3.Distance(seen[1], seen[2]) > 0.05f);
	}

	[Fact]
	public void FadeImageMovesAlphaToTheEndAfterItsDelay()
	{
		Image image = null;
		Level(() => {
			image = Add<Image>("Fade");
			FadeImage fade = image.gameObject.AddComponent<FadeImage>();
			fade.delay = 1;
			fade.speed = 2;
			fade.endAlpha = 0.2f;
		});
		// 0.9 s is still inside the one-second delay, so alpha stays full. The next 0.35 s brings
		// the total to 1.25 s, a quarter second of fading, which must leave alpha between 0.5 and
		// 0.65.
		Engine.Wait(0.9f);
		Assert.Equal(1f, image.color.a);
		Engine.Wait(0.35f);
		Assert.InRange(image.color.a, 0.5f, 0.65f);
		Engine.Wait(1);
		Assert.Equal(0.2f, image.color.a, 4);
		// Once the fade has settled, restoring full alpha and waiting shows the component does not
		// pull alpha down again.
		image.color = new Color(1, 1, 1, 1);
		Engine.Wait(1);
		Assert.Equal(1f, image.color.a);
	}

	[Fact]
	public void RawImageScrollMovesTheUvRectBySpeed()
	{
		RawImage image = null;
		Level(() => {
			image = Add<RawImage>("Scroll");
			image.gameObject.AddComponent<RawImageScroll>().speed = new Vector2(0.5f, -1);
		});
		Engine.Wait(2);
		// The expected offset is speed times Time.time, the whole game clock, not speed times the
		// 2 s waited.
		Assert.Equal(0.5f * Time.time, image.uvRect.x, 4);
		Assert.Equal(-Time.time, image.uvRect.y, 4);
	}

	[Fact]
	public void WrongTakesTenHpFromTheCharacter()
	{
		Level(() => {
			Character character = Add<Animator>("Hero").gameObject.AddComponent<Character>();
			character.healthBar = Add<Image>("HealthBar");
			Add<BattleManager>("Battle").player = character;
		});
		BattleManager.instance.Wrong();
		Character hero = BattleManager.instance.player;
		Assert.Equal(90, hero.hp);
		// 0.9 is hp 90 over a full bar of 100.
		Assert.Equal(0.9f, hero.healthBar.fillAmount, 4);
		Assert.Equal(new[] { "Damaged" }, hero.GetComponent<Animator>().triggers);
	}

	[Fact]
	public void WheelSpinsWithTheArrowsAndPassesItsMotionToTheMaterial()
	{
		Renderer renderer = null;
		Level(() => {
			ExampleWheelController wheel = Add<Rigidbody>("Wheel").gameObject.AddComponent<ExampleWheelController>();
			wheel.acceleration = 600;
			wheel.motionVectorRenderer = renderer = Add<Renderer>("Blur");
		});
		int motion = Shader.PropertyToID("_MotionAmount");
		Engine.Key(KeyCode.UpArrow);
		Assert.Equal(0.1f, renderer.material.GetFloat(motion), 4);
		Engine.Key(KeyCode.UpArrow, KeyCode.DownArrow);
		Assert.Equal(0.2f, renderer.material.GetFloat(motion), 4);
		Engine.Key(KeyCode.DownArrow);
		Assert.Equal(0.1f, renderer.material.GetFloat(motion), 4);
		for (int i = 0; i < 8; i++)
			Engine.Key(KeyCode.UpArrow);
		// Eight more up presses end at exactly 0.25 rather than 0.9, so the value stops at a
		// ceiling instead of rising 0.1 a press.
		Assert.Equal(0.25f, renderer.material.GetFloat(motion));
	}

	[Fact]
	public void MaterialFactoryCachesOneMaterialAShaderUntilDisposed()
	{
		Engine.RegisterShader("Hidden/Post FX/Bloom");
		MaterialFactory factory = new MaterialFactory();
		Material bloom = factory.Get("Hidden/Post FX/Bloom");
		Assert.Same(bloom, factory.Get("Hidden/Post FX/Bloom"));
		Assert.Equal("PostFX - Bloom", bloom.name);
		Assert.Equal(HideFlags.DontSave, bloom.hideFlags);
		Assert.Throws<ArgumentException>(() => factory.Get("Hidden/Post FX/Missing"));
		factory.Dispose();
		// A frame runs before the check, so destruction that takes effect at the frame's end is
		// enough. Get then builds a new material because Dispose emptied the cache.
		Engine.Frame();
		Assert.False(bloom);
		Assert.NotSame(bloom, factory.Get("Hidden/Post FX/Bloom"));
	}
}
