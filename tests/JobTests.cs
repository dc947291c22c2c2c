/*
 * Tests that drive the example levels through the stub engine frame by frame and check the
 * scripts' behaviour: steering, health, waves and the ending, fades, mute and swinging. Load and
 * LoadShown rebuild a level through Begin and one Frame. Push zeroes the cocoon's velocity, plays
 * one frame with keys held and returns the x velocity gained, so pushes compare exactly. Until
 * measures game time, so its results come in multiples of the 0.02 s step.
 */
using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine's state is shared, so these run one at a time in one class; each loads its own level.
public class JobTests {

	static void Load (int level) {
		Engine.Begin(Levels.Build, level);
		Engine.Frame();
	}

	/// <summary>Plays frames until done holds, and gives the game time that took.</summary>
	static float Until (Func<bool> done) {
		float start = Time.time;
		// The condition is checked before each frame, so one already true gives 0; the 5000 frame
		// cap, 100 game seconds, ends a condition that never holds instead of hanging the test.
		for (int i = 0; i < 5000 && !done(); i++) Engine.Frame();
		return Time.time - start;
	}

	/// <summary>The cocoon's push from one frame with these keys held.</summary>
	static float Push (params string[] keys) {
		Rigidbody2D body = Object.FindObjectOfType<Rigidbody2D>();
		body.velocity = new Vector2(0, 0);
		// One frame only: Math.Round(0.02 / 0.02) is 1.
		Engine.Play(Engine.step, keys);
		return body.velocity.x;
	}

	/// <summary>Loads level 1 and shows again the object that the level's start hides.</summary>
	static GameObject LoadShown (string name) {
		GameObject found = null;
		// The builder ignores its level and runs Levels.Play, capturing the object as soon as it
		// exists and before any Start runs, since GameObject.Find finds nothing once the object is
		// hidden.
		Engine.Begin(level => {
			Levels.Play();
			found = GameObject.Find(name);
		}, 1);
		Engine.Frame();
		found.SetActive(true);
		return found;
	}

	[Fact]
	public void TitleStartsOnClickOrSteeringKeyAndQuitsOnEscape () {
		Load(0);
		Engine.Click(GameObject.Find("start"));
		Engine.Frame();
		Assert.NotNull(GameObject.Find("Wave1"));
		foreach (string key in new[] { "a", "d", "left", "right" }) {
			Load(0);
			Engine.Play(0.1f, key);
			Assert.NotNull(GameObject.Find("hinge 1"));
		}
		Load(0);
		Engine.Play(0.1f, "escape");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void SteeringPushesTheCocoonUntilControlIsTakenOrItFalls () {
		Load(1);
		float left = Push("a");
		Assert.True(left < 0);
		Assert.Equal(left, Push("left"));
		Assert.Equal(left, Push("mouse0"));
		Assert.Equal(-left, Push("d"));
		Assert.Equal(-left, Push("right"));
		Assert.Equal(-left, Push("mouse1"));
		// Two keys for the same side give twice the push, so each held key counts on its own.
		Assert.Equal(2 * left, Push("a", "left"));
		Object.FindObjectOfType<SpinHinge>().SetNoControl(true);
		Assert.Equal(0, Push("a"));
		Engine.Play(0.1f, "escape");
		Assert.NotNull(GameObject.Find("start"));

		Load(1);
		Transform hinge = GameObject.Find("hinge 1").transform;
		hinge.GetComponent<SpinHinge>().SetFalling();
		// Escape is held in the same frame as the push; the Null check on start below shows that
		// it did not bring back the title while falling.
		Assert.Equal(0, Push("a", "escape"));
		Engine.Play(1);
		Assert.Equal(-10.2, hinge.position.y, 1);
		Assert.Null(GameObject.Find("start"));
	}

	[Fact]
	public void HitsTurnTheCocoonOrangeThenRedAndZeroEndsTheGame () {
		Load(1);
		HealthScript health = Object.FindObjectOfType<HealthScript>();
		Transform hinge = GameObject.Find("hinge 1").transform;
		SpriteRenderer cocoon = hinge.FindChild("cacoon2d").GetComponent<SpriteRenderer>();
		Assert.Same(health.green, cocoon.sprite);
		// Starting at 9: one hit leaves 8 and green, two more give 6 and orange, three more give 3
		// and red, two more give 1 with the joint kept, and the last gives 0 and removes the
		// joint.
		health.hp = 9;
		health.TakeHit();
		Assert.Equal(8, health.hp);
		Assert.Same(health.green, cocoon.sprite);
		health.TakeHit();
		health.TakeHit();
		Assert.Same(health.orange, cocoon.sprite);
		health.TakeHit();
		health.TakeHit();
		health.TakeHit();
		Assert.Same(health.red, cocoon.sprite);
		health.TakeHit();
		health.TakeHit();
		Assert.NotNull(hinge.GetComponent<HingeJoint2D>());
		health.TakeHit();
		Assert.Null(hinge.GetComponent<HingeJoint2D>());
		Engine.Play(1);
		Assert.True(hinge.position.y < -9);
		Assert.Equal(2, Until(() => GameObject.Find("start") != null), 1);
	}

	[Fact]
	public void WavesFollowTheirEnemiesAndTheEndingPlays () {
		// Wave2 is removed and an enemy is put under Wave1 inside the builder, so the level has
		// these changes before any Start runs; level 0 is built unchanged so the ending can return
		// to the title.
		Engine.Begin(level => {
			Levels.Build(level);
			if (level == 0) return;
			Object.Destroy(GameObject.Find("Wave2"));
			new GameObject("enemy").transform.parent = GameObject.Find("Wave1").transform;
		}, 1);
		Engine.Frame();
		Assert.NotNull(GameObject.Find("Wave1"));
		Assert.Null(GameObject.Find("Wave3"));
		Assert.Null(GameObject.Find("Butterfly"));
		Transform hinge = GameObject.Find("hinge 1").transform;
		controlWaves waves = Object.FindObjectOfType<controlWaves>();
		Engine.Play(6);
		GameObject enemy = GameObject.Find("enemy");
		Assert.NotNull(enemy);
		Object.Destroy(enemy);
		// With Wave2 gone, removing Wave1's only enemy should bring on Wave3 within 3.5 to 4.5 s.
		Assert.InRange(Until(() => GameObject.Find("Wave3") != null), 3.5f, 4.5f);

		SpriteRenderer cocoon = hinge.FindChild("cacoon2d").GetComponent<SpriteRenderer>();
		Assert.InRange(Until(() => cocoon.sprite == waves.cracked1), 38, 43);
		Assert.Equal(4, Until(() => cocoon.sprite == waves.cracked2), 1);
		Assert.Equal(3, Until(() => GameObject.Find("flash") != null), 1);
		SpriteRenderer flash = GameObject.Find("flash").GetComponent<SpriteRenderer>();
		Assert.Equal(5, Until(() => GameObject.Find("Butterfly") != null), 1);
		GameObject butterfly = GameObject.Find("Butterfly");
		Assert.Equal(0, Push("d"));
		Assert.InRange(flash.color.a, 0.5f, 0.99f);
		Assert.Equal(3, Until(() => GameObject.Find("flash") == null), 1);
		Assert.Null(hinge.GetComponent<HingeJoint2D>());
		Assert.Equal(3, Until(() => butterfly.transform.position.x > 0), 1);
		Engine.Play(1);
		Assert.True(butterfly.transform.position.y > 2 * butterfly.transform.position.x - 0.1f);
		Assert.Equal(7.5, Until(() => GameObject.Find("credits") != null), 1);
		Assert.Equal(8, Until(() => GameObject.Find("start") != null), 1);
	}

	[Fact]
	public void FadesTakeThreeSecondsAndDestroyingLeavesItClear () {
		GameObject flash = LoadShown("flash");
		SpriteRenderer sprite = flash.GetComponent<SpriteRenderer>();
		flash.GetComponent<fadein>().FadeIn(false);
		// FadeIn(false) fades out: alpha is about 0.5 at 1.5 s and 0 by 3.1 s, the extra 0.1 s
		// being a margin past three seconds.
		Engine.Play(1.5f);
		Assert.Equal(0.5, sprite.color.a, 1);
		Engine.Play(1.6f);
		Assert.Equal(0, sprite.color.a, 1);
		flash.GetComponent<fadein>().FadeIn();
		Engine.Play(1.5f);
		Assert.Equal(0.5, sprite.color.a, 1);
		Engine.Play(1.6f);
		Assert.Equal(1, sprite.color.a, 1);
		Object.Destroy(flash);
		Assert.Equal(0, sprite.color.a);
	}

	[Fact]
	public void MuteSilencesEverySourceAndCarriesIntoTheNextLevel () {
		Load(0);
		GameObject mute = GameObject.Find("mute");
		AudioSource music = Object.FindObjectOfType<AudioSource>();
		Engine.Click(mute);
		Assert.True(music.mute);
		Assert.Equal("unmute sound", mute.GetComponent<TextMesh>().text);
		Engine.Click(mute);
		Assert.False(music.mute);
		Assert.Equal("mute sound", mute.GetComponent<TextMesh>().text);
		// The sound is left muted before level 1 loads, so the mute must outlive the load and
		// still show on the title's button after returning.
		Engine.Click(mute);
		Application.LoadLevel(1);
		Engine.Frame();
		Assert.True(Object.FindObjectOfType<AudioSource>().mute);
		Application.LoadLevel(0);
		Engine.Frame();
		mute = GameObject.Find("mute");
		Assert.Equal("unmute sound", mute.GetComponent<TextMesh>().text);
		Engine.Click(mute);
		Assert.False(Object.FindObjectOfType<AudioSource>().mute);
		Assert.Equal("mute sound", mute.GetComponent<TextMesh>().text);
	}

	[Fact]
	public void BeetleAndButterflySwingAndComeBack () {
		Load(0);
		Swings(Object.FindObjectOfType<BeetleWalk>().transform, turned => turned.z);
		Swings(LoadShown("Butterfly").transform, turned => turned.y);
	}

	/// <summary>
	/// After 0.7 s the angle is below -20 degrees and 0.5 s later it has come back by over 20; then
	/// rotation must reach exactly zero within 0.1 to 0.5 s and, once moved off it, reach zero
	/// again 1.3 to 1.5 s later.
	/// </summary>
	static void Swings (Transform swinging, Func<Quaternion, float> angle) {
		Engine.Play(0.7f);
		float turned = angle(swinging.rotation);
		Assert.True(turned < -20);
		Engine.Play(0.5f);
		Assert.True(angle(swinging.rotation) > turned + 20);
		Assert.InRange(Until(() => swinging.rotation.Equals(new Quaternion())), 0.1f, 0.5f);
		Engine.Play(0.1f);
		Assert.InRange(Until(() => swinging.rotation.Equals(new Quaternion())), 1.3f, 1.5f);
	}
}
