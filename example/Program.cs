// Does the Unity player's part, not Unity: builds each scene's objects as its scene file would,
// relays typed commands as taps and button presses, and runs frames on the stand-in in stubs/.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	// Scene indexes: 0 main menu, 1 level menu, 2 main game, 3 level game, 4 level completed.
	static void Build(int index) {
		if (index == 1) Fill(new GameObject("MenuLev").AddComponent<MenuLev>());
		if (index == 2) {
			Game game = new GameObject("Game").AddComponent<Game>();
			Fill(game);
			game.shopItems.Add(new Item { name = "Worker", costItem = 50, bonusPower = 1 });
			game.shopItems.Add(new Item { name = "Miner", costItem = 200, bonusPower = 3 });
			game.shopItems.Add(new Item { name = "Drill", costItem = 1000, bonusPower = 10 });
			game.shopItems.Add(new Item { name = "Mine", costItem = 5000, bonusPower = 40 });
			game.shopItems.Add(new Item { name = "Bank", costItem = 20000, bonusPower = 150 });
		}
		if (index == 3) Fill(new GameObject("Game1").AddComponent<Game1>());
		if (index == 2 || index == 3) new GameObject("Click audio").AddComponent<AudioSource>();
		if (index != 2) new GameObject("Gotomenu").AddComponent<Gotomenu>();
	}

	// Each public GameObject, Text, Image and Text[] field gets an object named after the field.
	static void Fill(MonoBehaviour script) {
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public)) {
			if (f.FieldType == typeof(GameObject)) f.SetValue(script, Make(f.Name));
			if (f.FieldType == typeof(Text)) f.SetValue(script, new GameObject(f.Name).AddComponent<Text>());
			if (f.FieldType == typeof(Image)) f.SetValue(script, new GameObject(f.Name).AddComponent<Image>());
			if (f.FieldType == typeof(Text[])) {
				Text[] texts = new Text[5];
				for (int i = 0; i < texts.Length; i++) texts[i] = new GameObject(f.Name + i).AddComponent<Text>();
				f.SetValue(script, texts);
			}
		}
	}

	static GameObject Make(string field) {
		if (field == "prefabmonet") return Template<Prefabmovemonet>("monet");
		if (field.StartsWith("prefabplus")) return Template<Prefabmove>("plus" + field.Substring(10));
		GameObject o = new GameObject(field);
		if (field == "instprefab") {
			o.AddComponent<InstPrefMove>();
			o.transform.position = new Vector3(0, 0, 10);
		}
		if (field == "instprefabmonet") {
			o.AddComponent<InstPrefMoveMonet>();
			o.transform.position = new Vector3(0, 5.48f, 10);
		}
		o.SetActive(field != "PanelShop" && field != "PanelSMS" && !field.StartsWith("bttnlvl"));
		return o;
	}

	// A prefab: an asset outside the scene, only ever cloned.
	static GameObject Template<T>(string name) where T : Component, new() {
		GameObject o = new GameObject(name);
		o.AddComponent<T>();
		Player.scene.Remove(o);
		return o;
	}

	public static void Open(int index) {
		Player.build = Build;
		Player.Load(index);
	}

	static void Pause() { Player.Send("OnApplicationPause", new object[] { true }); }

	// One typed command: wait S, pause, show, or Method [int].
	public static void Command(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		if (words[0] == "wait") {
			int frames = (int)Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) / 0.02);
			for (int i = 0; i < frames; i++) Player.Frame(0.02f);
		} else if (words[0] == "pause") {
			Pause();
		} else if (words[0] == "show") {
			Console.WriteLine("scene " + Player.sceneIndex);
			foreach (GameObject o in Player.scene) {
				if (!o.activeSelf) continue;
				Text text = o.GetComponent<Text>();
				Console.WriteLine(o.name + " " + o.transform.position + " " + o.transform.eulerAngles.z.ToString("F2", CultureInfo.InvariantCulture)
					+ " " + o.transform.localScale + (text != null ? " " + text.text : ""));
			}
		} else if (Player.Send(words[0], words.Length > 1 ? new object[] { int.Parse(words[1]) } : new object[0], true) > 0) {
			Player.Frame(0.02f);
		} else {
			Console.WriteLine("no component has " + words[0]);
		}
	}

	public static void Main() {
		Open(0);
		string line;
		while ((line = Console.ReadLine()) != null) Command(line);
		// The player leaves the app.
		Pause();
	}
}
