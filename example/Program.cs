using System;
using System.Linq;
using UnityEngine;

// Does the engine's part: builds the scene and runs frames from the commands on standard input
public static class Program {
	static Guzheng_Script guzheng;

	public static Guzheng_Script BuildScene() {
		// The scene list is static, so without this a second build would keep the earlier objects
		// for raycasts and frames.
		GameObject.all.Clear();
		Screen.width = 800;
		Screen.height = 600;
		var init = new GameObject("CameraAuxInit");
		init.transform.position = new Vector3(0, 2, -10);
		var aux = new GameObject("CameraAux");
		aux.transform.position = new Vector3(0, 10, 0);
		aux.transform.eulerAngles = new Vector3(90, 0, 0); // looks down on the strings
		var camera = new GameObject("Main Camera");
		camera.transform.position = init.transform.position;
		Camera.main = camera.AddComponent<Camera>();
		var cameraScript = camera.AddComponent<Camera_Script>();
		cameraScript.intro = new AudioClip { length = 5 };
		camera.AddComponent<AudioSource>().clip = cameraScript.intro;
		guzheng = new GameObject("Guzheng").AddComponent<Guzheng_Script>();
		guzheng.mainCamera = camera;
		guzheng.cameraAux = aux;
		guzheng.cameraAuxInit = init;
		guzheng.cameraScript = cameraScript;
		guzheng.btnTexture_Play = new Texture { name = "Play" };
		guzheng.btnTexture_Exit = new Texture { name = "Exit" };
		cameraScript.audios = new AudioSource[10];
		guzheng.animations = new Animation[10];
		for (int i = 0; i < guzheng.animations.Length; i++) {
			var cube = new GameObject(i + ". Cube");
			// Strings sit one unit apart, from cube 0 at x = -4.5 to cube 9 at 4.5, each 0.4 wide,
			// so x = 0 falls between cubes 4 and 5 and hits neither.
			cube.transform.position = new Vector3(i - 4.5f, 0, 0);
			cube.AddComponent<BoxCollider>().size = new Vector3(0.4f, 0.2f, 6);
			guzheng.animations[i] = cube.AddComponent<Animation>();
			cameraScript.audios[i] = cube.AddComponent<AudioSource>();
			cameraScript.audios[i].clip = new AudioClip { length = 2 };
			var trigger = cube.AddComponent<Trigger_Script>();
			trigger.index = i;
			trigger.guzheng = guzheng;
		}
		return guzheng;
	}

	public static void Main() {
		BuildScene();
		for (string line; (line = Console.ReadLine()) != null;)
			if (line.Trim() != "") Console.WriteLine(Run(line));
	}

	// Runs one command and tells what a player would see and hear
	public static string Run(string command) {
		var word = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Every command needs a second word, parsed as a number even for select, and the third
		// defaults to 0. wait x runs Math.Round(x × 60) frames, so wait 0.02 gives one; any first
		// word but wait or select is a one-frame touch, Began only for tap.
		float x = float.Parse(word[1]), y = word.Length > 2 ? float.Parse(word[2]) : 0;
		if (word[0] == "wait")
			for (int i = 0; i < Math.Round(x * 60); i++) Engine.Frame(1 / 60f);
		else if (word[0] == "select")
			GameObject.all.First(g => g.name == word[1] + ". Cube").GetComponent<Trigger_Script>().Selected();
		else
			Engine.Frame(1 / 60f, new Touch { phase = word[0] == "tap" ? TouchPhase.Began : TouchPhase.Moved, position = new Vector3(x, y, 0) });
		return $"guzheng {Yaw():0.0} deg, camera {guzheng.mainCamera.transform.position}, buttons [{string.Join(" ", GUI.drawn)}], "
			+ $"notes [{Playing(guzheng.cameraScript.audios)}], strings [{Playing(guzheng.animations)}], intro {(guzheng.cameraScript.audio.isPlaying ? "on" : "off")}";
	}

	public static float Yaw() {
		var q = guzheng.transform.rotation;
		// For a turn θ about y alone the quaternion is (0, sin θ/2, 0, cos θ/2), so twice Atan2
		// gives θ; adding 360 and taking % 360 maps -90 to 270. The x and z parts are ignored.
		return (MathF.Atan2(q.y, q.w) * 360 / MathF.PI + 360) % 360;
	}

	static string Playing(Playable[] playing) => string.Join(" ", Enumerable.Range(0, playing.Length).Where(i => playing[i].isPlaying));
}
