/*
 * Runs the example as a console loop: about every 20 ms it steps FrameLoop by the real elapsed
 * time, while a background task reads the next input line so frames keep running during input. A
 * line is handled only once any wait has passed. End of input or quit stops the loop; tap, click,
 * pause, resume, wait and show drive the scene.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

AquariumScene.Build();
Task<string> next = Task.Run(Console.ReadLine);
DateTime last = DateTime.Now, waitUntil = last;
while (true) {
	Thread.Sleep(20);
	DateTime now = DateTime.Now;
	FrameLoop.Frame((float)(now - last).TotalSeconds);
	last = now;
	if (now < waitUntil || !next.IsCompleted) continue;
	if (next.Result == null) return;
	string[] words = next.Result.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	next = Task.Run(Console.ReadLine);
	switch (words.Length > 0 ? words[0] : "") {
		case "tap": AquariumScene.Tap(float.Parse(words[1]), float.Parse(words[2])); break;
		case "click": GameObject.Find(words[1])?.SendMessage(words[2]); break;
		case "pause":
		case "resume": foreach (GameObject o in FrameLoop.Scene()) o.SendMessage("OnApplicationPause", words[0] == "pause"); break;
		case "wait": waitUntil = now.AddSeconds(double.Parse(words[1])); break;
		case "show": Console.WriteLine(AquariumScene.Show()); break;
		case "quit": return;
		default: Console.WriteLine("unknown command"); break;
	}
}
