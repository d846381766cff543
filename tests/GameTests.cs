using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in's scene, player loop and PlayerPrefs are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	public GameTests() { PlayerPrefs.DeleteAll(); }

	static void Run(params string[] lines) { foreach (string line in lines) Scenes.Command(line); }
	static string Text(string name) { return GameObject.Find(name).GetComponent<Text>().text; }
	static bool Active(string name) { return GameObject.Find(name) != null; }

	[Fact]
	public void TapGivesACoinWithSoundClonesAndPress() {
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Scenes.Open(2);
		Run("OnMouseDown");
		Assert.Equal(1.2f, GameObject.Find("clickobjimage").transform.localScale.x);
		Run("OnClick", "OnMouseUp");
		Assert.Equal("51 Gold Coins", Text("scoreText"));
		Assert.Contains("Click audio: play", output.ToString());
		Assert.True(Active("monet(Clone)") && Active("plus1(Clone)"));
		Assert.Equal(1f, GameObject.Find("clickobjimage").transform.localScale.x);
	}
}
