// The two levels, built in code where Unity would load scenes; sprites are blank placeholders.
using UnityEngine;

public static class Levels {

	/// <summary>
	/// Level 0 builds the title; every other number, including negative ones, builds the play
	/// level, so loading 1 or 2 gives the same objects.
	/// </summary>
	public static void Build (int level) {
		if (level == 0) Title();
		else Play();
	}

	public static void Title () {
		new GameObject("start").AddComponent<startGame>();
		new GameObject("mute control").AddComponent<MuteControl>();
		GameObject mute = new GameObject("mute");
		mute.AddComponent<TextMesh>().text = "mute sound";
		mute.AddComponent<MuteBtn>();
		new GameObject("music").AddComponent<AudioSource>();
		new GameObject("beetle").AddComponent<BeetleWalk>();
	}

	public static void Play () {
		GameObject hinge = new GameObject("hinge 1");
		hinge.AddComponent<SpinHinge>();
		hinge.AddComponent<Rigidbody2D>();
		hinge.AddComponent<HingeJoint2D>();
		GameObject cocoon = new GameObject("cacoon2d");
		// The cocoon is a child of the hinge, so the tests reach its SpriteRenderer through
		// FindChild on the hinge's transform, and destroying the hinge destroys the cocoon with
		// it.
		cocoon.transform.parent = hinge.transform;
		cocoon.AddComponent<SpriteRenderer>();
		HealthScript health = new GameObject("health").AddComponent<HealthScript>();
		health.green = Placeholder("green");
		health.orange = Placeholder("orange");
		health.red = Placeholder("red");
		// The three waves get no components here; they are bare named objects that are found by
		// name.
		new GameObject("Wave1");
		new GameObject("Wave2");
		new GameObject("Wave3");
		new GameObject("Butterfly").AddComponent<WingsAndThings>();
		GameObject flash = new GameObject("flash");
		flash.AddComponent<SpriteRenderer>().sprite = Placeholder("flash");
		flash.AddComponent<fadein>();
		new GameObject("credits");
		controlWaves waves = new GameObject("waves").AddComponent<controlWaves>();
		waves.cracked1 = Placeholder("cracked1");
		waves.cracked2 = Placeholder("cracked2");
		new GameObject("music").AddComponent<AudioSource>();
		new GameObject("blood").AddComponent<bloodsplat>();
	}

	/// <summary>
	/// Each call makes a new Sprite, so checks must compare the instances stored on HealthScript
	/// and controlWaves, as Assert.Same does, not their names.
	/// </summary>
	static Sprite Placeholder (string name) {
		return new Sprite { name = name };
	}
}
