using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in's scene, player loop and PlayerPrefs are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	/// <summary>
	/// xUnit makes a new instance for each test, so every test starts with no save; DeleteAll also
	/// rewrites the file.
	/// </summary>
	public GameTests() { PlayerPrefs.DeleteAll(); }

	static void Run(params string[] lines) { foreach (string line in lines) Scenes.Command(line); }
	/// <summary>
	/// Find skips inactive objects, so asking for a hidden or missing object throws instead of
	/// returning its text.
	/// </summary>
	static string Text(string name) { return GameObject.Find(name).GetComponent<Text>().text; }
	/// <summary>
	/// False both for an object that is absent and for one that is inactive.
	/// </summary>
	static bool Active(string name) { return GameObject.Find(name) != null; }
	static Vector3 Position(string name) { return GameObject.Find(name).transform.position; }

	/// <summary>
	/// Writes the score save under SV and a save time under DSV, hoursAgo hours back, as year to
	/// millisecond. The save has every shop level at 0 and the base costs that Build gives the shop
	/// items.
	/// </summary>
	static void SaveGame(int score, int workers, int hoursAgo = 0) {
		PlayerPrefs.SetString("SV", JsonUtility.ToJson(new Save { score = score, workersCount = workers, levelofItem = new int[5], costItem = new[] { 50, 200, 1000, 5000, 20000 } }));
		DateTime t = DateTime.Now.AddHours(-hoursAgo);
		PlayerPrefs.SetString("DSV", JsonUtility.ToJson(new DateSave { dateS = new[] { t.Year, t.Month, t.Day, t.Hour, t.Minute, t.Second, t.Millisecond } }));
	}
	/// <summary>
	/// Keeps what precedes the first space or slash: "51 Gold Coins" gives 51, "1/250 Gold Coins"
	/// gives 1.
	/// </summary>
	static int Score() { return int.Parse(Text("scoreText").Split(' ', '/')[0]); }
	static SLevel SavedLevel() { return JsonUtility.FromJson<SLevel>(PlayerPrefs.GetString("SLV")); }

	[Fact]
	public void TapGivesACoinWithSoundClonesAndPress() {
		// Captures the console so that the line AudioSource.Play writes can be checked.
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Scenes.Open(2);
		Run("OnMouseDown");
		// Checked between press and release: the pressed image is at 1.2 until OnMouseUp brings it
		// back to 1.
		Assert.Equal(1.2f, GameObject.Find("clickobjimage").transform.localScale.x);
		Run("OnClick", "OnMouseUp");
		Assert.Equal("51 Gold Coins", Text("scoreText"));
		Assert.Contains("Click audio: play", output.ToString());
		Assert.True(Active("monet(Clone)") && Active("plus1(Clone)"));
		Assert.Equal(1f, GameObject.Find("clickobjimage").transform.localScale.x);
	}

	[Theory]
	[InlineData(300, 2)]
	[InlineData(1000, 3)]
	[InlineData(5000, 4)]
	[InlineData(25000, 5)]
	[InlineData(100000, 10)]
	[InlineData(500000, 20)]
	public void TapBandStartsAtItsBound(int score, int gain) {
		SaveGame(score, 0);
		Scenes.Open(2);
		Run("OnClick");
		// For example, a save of 300 plus a tap worth 2 shows 302.
		Assert.Equal((score + gain).ToString(), Text("psptext"));
		Assert.True(Active("plus" + gain + "(Clone)"));
	}

	[Fact]
	public void ScoreDisplayShowsCoinsRateAndTurnsTheImage() {
		Scenes.Open(2);
		Run("wait 1");
		Assert.Equal("50 Gold Coins", Text("scoreText"));
		Assert.Equal("50", Text("psptext"));
		Assert.Equal("0.00 per second", Text("scoreInSec"));
		Assert.True(GameObject.Find("rotateimage").transform.eulerAngles.z < -0.9f);
	}

	[Fact]
	public void ShopBuysWhilePaidForAndSaysWhenNot() {
		SaveGame(200, 0);
		Scenes.Open(2);
		Run("ShowPanelShop");
		Assert.True(Active("PanelShop") && !Active("PanelScore"));
		// Two buys from 200: the first costs 50 and raises the price to 65, as the save test
		// shows, leaving 200 − 50 − 65 = 85.
		Run("shopBttn_addBonus 0", "shopBttn_addBonus 0");
		Assert.Equal("85", Text("psptext"));
		Assert.Equal("84 Gold Coins", Text("bttnCost0"));
		Assert.Equal("Level: 2", Text("bttnLevel0"));
		// Item 1 costs 200, more than the 85 left, so nothing is bought.
		Run("shopBttn_addBonus 1");
		Assert.Equal("Not enough money", Text("smstext"));
		Assert.Equal("85", Text("psptext"));
		Run("ClosePanelSMS", "ClosePanelShop");
		Assert.True(!Active("PanelSMS") && !Active("PanelShop") && Active("PanelScore"));
	}

	[Fact]
	public void WorkersEarnOneCoinEvery10OverWorkersSecondsInBothScenes() {
		foreach (int scene in new[] { 2, 3 }) {
			// Each pass writes its own save before opening its scene.
			SaveGame(0, 10);
			Scenes.Open(scene);
			Run("wait 0.5");
			int before = Score();
			// One coin at start, the next only after 10 / workers seconds.
			Assert.Equal(1, before);
			Run("wait 5");
			Assert.Equal(before + 5, Score());
		}
	}

	[Fact]
	public void RateAddsWorkersToTapsPerSecondInBothScenes() {
		foreach (int scene in new[] { 2, 3 }) {
			SaveGame(0, 4);
			Scenes.Open(scene);
			// The first wait runs one frame so that Start has run before the taps, and each
			// OnClick runs one frame of its own.
			Run("wait 0.02", "OnClick", "OnClick", "OnClick", "wait 0.3");
			Assert.Equal("10.40 per second", Text("scoreInSec"));
		}
	}

	[Fact]
	public void SaveRestoresTheShopAndAddsTheOfflineBonus() {
		Scenes.Open(2);
		// With no save at all, opening the main game shows a bonus of 50.
		Assert.Equal("Your bonus 50 Gold Coins. Come back tomorrow to get more.", Text("smstext"));
		Run("shopBttn_addBonus 0", "pause");
		Scenes.Open(2);
		Run("wait 0.02");
		Assert.Equal("65 Gold Coins", Text("bttnCost0"));
		Assert.Equal("Level: 1", Text("bttnLevel0"));
		// One hour away with 5 workers: one coin every 10 / 5 = 2 s, and 3600 / 2 = 1800.
		SaveGame(100, 5, 1);
		Scenes.Open(2);
		Assert.Equal("You missing 0days 1h. 0m. 0sec.\nYour bonus 1800 Gold Coins", Text("smstext"));
	}

	[Fact]
	public void MenusNavigateAndGameSavesBeforeLeaving() {
		Scenes.Open(0);
		Run("Gomenu2");
		Assert.Equal(1, Player.sceneIndex);
		Run("Gomain", "OnClick");
		Assert.Equal(2, Player.sceneIndex);
		Run("Gomenu");
		Assert.Equal(0, Player.sceneIndex);
		// The tap adds 1 to the 50 a fresh game starts with.
		Assert.Equal(51, JsonUtility.FromJson<Save>(PlayerPrefs.GetString("SV")).score);
		Run("Gomenu2", "Gomenu");
		Assert.Equal(0, Player.sceneIndex);
	}

	[Theory]
	[InlineData(0, 1)]
	[InlineData(14, 15)]
	[InlineData(20, 15)]
	public void LevelMenuShowsLevelsUpToTheNextAndKeepsProgress(int completed, int shown) {
		// A count of 0 writes no SLV key at all, so the menu starts from nothing.
		if (completed > 0) PlayerPrefs.SetString("SLV", JsonUtility.ToJson(new SLevel { levelcomplited = completed }));
		Scenes.Open(1);
		Assert.True(Active("bttnlvl" + shown));
		Assert.False(Active("bttnlvl" + (shown + 1)));
		Run("OnClickSaveLevel 3");
		Assert.Equal(3, Player.sceneIndex);
		Assert.Equal(3, SavedLevel().level);
		Assert.Equal(completed, SavedLevel().levelcomplited);
	}

	[Fact]
	public void LevelEndsAtItsTargetAndIsStoredCompleted() {
		// Level 2 ends at 250 coins, shown as the target in the score text.
		PlayerPrefs.SetString("SLV", JsonUtility.ToJson(new SLevel { level = 2, levelcomplited = 1 }));
		Scenes.Open(3);
		Run("OnClick");
		Assert.Equal("1/250 Gold Coins", Text("scoreText"));
		// 249 more taps make 250 in all, which moves to the completed scene, index 4.
		for (int i = 1; i < 250; i++) Run("OnClick");
		Assert.Equal(4, Player.sceneIndex);
		Assert.Equal(2, SavedLevel().levelcomplited);
	}

	[Fact]
	public void SpawnPointsSwingAndClonesMoveThenGo() {
		Scenes.Open(2);
		Run("OnClick");
		Vector3 plus = Position("plus1(Clone)"), monet = Position("monet(Clone)");
		string[] points = { "instprefab", "instprefabmonet" };
		// Both bounds start at 0, which the expected swing of −1.54 to 1.4 spans, so the start
		// value does not change the result.
		float[] min = new float[2], max = new float[2];
		for (int i = 0; i < 50; i++) {
			Run("wait 0.02");
			for (int p = 0; p < 2; p++) {
				min[p] = Math.Min(min[p], Position(points[p]).x);
				max[p] = Math.Max(max[p], Position(points[p]).x);
			}
		}
		for (int p = 0; p < 2; p++) {
			Assert.Equal(-1.54f, min[p], 4);
			Assert.Equal(1.4f, max[p], 4);
		}
		Vector3 d = Position("plus1(Clone)");
		// Over 50 frames, 1 s, the plus clone has moved 4 units, compared to 3 decimals.
		Assert.Equal(4f, (float)Math.Sqrt(Math.Pow(d.x - plus.x, 2) + Math.Pow(d.y - plus.y, 2) + Math.Pow(d.z - plus.z, 2)), 3);
		Assert.True(d.y > plus.y + 1 && Position("monet(Clone)").y < monet.y - 1);
		// 4.1 / 0.02 rounds to 205 frames.
		Run("wait 4.1");
		Assert.False(Active("plus1(Clone)") || Active("monet(Clone)"));
	}
}
