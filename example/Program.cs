// The engine's part: loads level 0, then plays lines from standard input and prints the screen.
using System;
using System.Linq;
using UnityEngine;

Engine.Begin(Levels.Build, 0);
// Begin only queues level 0; this first Frame builds it and runs each Start before any input is
// read.
Engine.Frame();
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null) {
	// A line is either "click" and an object name, where the rest of the line with its inner
	// spaces is the name, or a number of seconds followed by keys to hold, as in "0.5 a left".
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 0) continue;
	if (words[0] == "click") {
		GameObject clicked = GameObject.Find(line.Trim().Substring(5).Trim());
		if (clicked != null) Engine.Click(clicked);
		// The frame is played even when no active object has that name.
		Engine.Frame();
	} else {
		Engine.Play(float.Parse(words[0]), words.Skip(1).ToArray());
	}
	Show();
}

void Show () {
	Console.WriteLine("time " + Time.time.ToString("0.00"));
	// Only objects active in their hierarchy are printed, in the order they were created.
	foreach (GameObject g in Engine.objects.Where(g => g.activeInHierarchy)) {
		string shown = "  " + g.name + " at " + g.transform.position + " turned " + g.transform.rotation;
		SpriteRenderer sprite = g.GetComponent<SpriteRenderer>();
		if (sprite != null) shown += " sprite " + sprite.sprite?.name + " alpha " + sprite.color.a.ToString("0.##");
		TextMesh text = g.GetComponent<TextMesh>();
		if (text != null) shown += " text \"" + text.text + "\"";
		AudioSource audio = g.GetComponent<AudioSource>();
		if (audio != null) shown += audio.mute ? " muted" : " playing";
		Rigidbody2D body = g.GetComponent<Rigidbody2D>();
		if (body != null) shown += " velocity " + body.velocity;
		Console.WriteLine(shown);
	}
}
