/*
 * Unlocks level buttons in the level menu from saved progress and records the player's choice.
 * Awake reads levelcomplited from the SLV save, keeping 0 when there is none, and activates
 * buttons 1 through levelcomplited + 1. Buttons it does not activate keep the state the scene gave
 * them. OnClickSaveLevel writes the chosen level into the same record and loads scene 3. Game1
 * reads that level from SLV and later writes levelcomplited back when its target is met.
 */
using UnityEngine;

public class MenuLev : MonoBehaviour {
	/// <summary>
	/// Highest completed level number. 0 means none, which still unlocks the first button.
	/// </summary>
	private int levelcomplited;
	/// <summary>
	/// Kept after Awake, so OnClickSaveLevel rewrites the loaded levelcomplited unchanged alongside
	/// the new level.
	/// </summary>
	private SLevel levelSave=new SLevel();
	/// <summary>
	/// Buttons for levels 1 to 15, assigned in the Inspector. Each case below activates a prefix of
	/// this list.
	/// </summary>
	public GameObject bttnlvl1;
	public GameObject bttnlvl2;
	public GameObject bttnlvl3;
	public GameObject bttnlvl4;
	public GameObject bttnlvl5;
	public GameObject bttnlvl6;
	public GameObject bttnlvl7;
	public GameObject bttnlvl8;
	public GameObject bttnlvl9;
	public GameObject bttnlvl10;
	public GameObject bttnlvl11;
	public GameObject bttnlvl12;
	public GameObject bttnlvl13;
	public GameObject bttnlvl14;
	public GameObject bttnlvl15;
	// Use this for initialization
	void Awake () {
		
		if (PlayerPrefs.HasKey ("SLV")) {
			levelSave = JsonUtility.FromJson<SLevel> (PlayerPrefs.GetString("SLV"));
			levelcomplited = levelSave.levelcomplited;
		}
		// Each case activates one more button than the completed count: 3 completed levels unlock
		// buttons 1 to 4.
		switch (levelcomplited) {
		case 0:
			bttnlvl1.SetActive (true);
			break;
		case 1:
			bttnlvl1.SetActive (true);
			bttnlvl2.SetActive (true);
			break;
		case 2:
			bttnlvl1.SetActive (true);
			bttnlvl2.SetActive (true);
			bttnlvl3.SetActive (true);
			break;
		case 3:
			bttnlvl1.SetActive (true);
			bttnlvl2.SetActive (true);
			bttnlvl3.SetActive (true);
			bttnlvl4.SetActive (true);
			break;
		case 4:
			bttnlvl1.SetActive (true);
			bttnlvl2.SetActive (true);
			bttnlvl3.SetActive (true);
			bttnlvl4.SetActive (true);
			bttnlvl5.SetActive (true);
			break;
		case 5:
			bttnlvl1.SetActive (true);
			bttnlvl2.SetActive (true);
			bttnlvl3.SetActive (true);
			bttnlvl4.SetActive (true);
			bttnlvl5.SetActive (true);
			bttnlvl6.SetActive (true);
			break;
		case 6:
			bttnlvl1.SetActive (true);
			bttnlvl2.SetActive (true);
			bttnlvl3.SetActive (true);
			bttnlvl4.SetActive (true);
			bttnlvl5.SetActive (true);
			bttnlvl6.SetActive (true);
			bttnlvl7.SetActive (true);
			break;
		case 7:
			bttnlvl1.SetActive (true);
			bttnlvl2.SetActive (true);
			bttnlvl3.SetActive (true);
			bttnlvl4.SetActive (true);
			bttnlvl5.SetActive (true);
			bttnlvl6.SetActive (true);
			bttnlvl7.SetActive (true);
			bttnlvl8.SetActive (true);
			break;
		case 8:
			bttnlvl1.SetActive (true);
			bttnlvl2.SetActive (true);
			bttnlvl3.SetActive (true);
			bttnlvl4.SetActive (true);
			bttnlvl5.SetActive (true);
			bttnlvl6.SetActive (true);
			bttnlvl7.SetActive (true);
			bttnlvl8.SetActive (true);
			bttnlvl9.SetActive (true);
			break;
		case 9:
			bttnlvl1.SetActive (true);
			bttnlvl2.SetActive (true);
			bttnlvl3.SetActive (true);
			bttnlvl4.SetActive (true);
			bttnlvl5.SetActive (true);
			bttnlvl6.SetActive (true);
			bttnlvl7.SetActive (true);
			bttnlvl8.SetActive (true);
			bttnlvl9.SetActive (true);
			bttnlvl10.SetActive (true);
			break;
		case 10:
			bttnlvl1.SetActive (true);
			bttnlvl2.SetActive (true);
			bttnlvl3.SetActive (true);
			bttnlvl4.SetActive (true);
			bttnlvl5.SetActive (true);
			bttnlvl6.SetActive (true);
			bttnlvl7.SetActive (true);
			bttnlvl8.SetActive (true);
			bttnlvl9.SetActive (true);
			bttnlvl10.SetActive (true);
			bttnlvl11.SetActive (true);
			break;
		case 11:
			bttnlvl1.SetActive (true);
			bttnlvl2.SetActive (true);
			bttnlvl3.SetActive (true);
			bttnlvl4.SetActive (true);
			bttnlvl5.SetActive (true);
			bttnlvl6.SetActive (true);
			bttnlvl7.SetActive (true);
			bttnlvl8.SetActive (true);
			bttnlvl9.SetActive (true);
			bttnlvl10.SetActive (true);
			bttnlvl11.SetActive (true);
			bttnlvl12.SetActive (true);
			break;
		case 12:
			bttnlvl1.SetActive (true);
			bttnlvl2.SetActive (true);
			bttnlvl3.SetActive (true);
			bttnlvl4.SetActive (true);
			bttnlvl5.SetActive (true);
			bttnlvl6.SetActive (true);
			bttnlvl7.SetActive (true);
			bttnlvl8.SetActive (true);
			bttnlvl9.SetActive (true);
			bttnlvl10.SetActive (true);
			bttnlvl11.SetActive (true);
			bttnlvl12.SetActive (true);
			bttnlvl13.SetActive (true);
			break;
		case 13:
			bttnlvl1.SetActive (true);
			bttnlvl2.SetActive (true);
			bttnlvl3.SetActive (true);
			bttnlvl4.SetActive (true);
			bttnlvl5.SetActive (true);
			bttnlvl6.SetActive (true);
			bttnlvl7.SetActive (true);
			bttnlvl8.SetActive (true);
			bttnlvl9.SetActive (true);
			bttnlvl10.SetActive (true);
			bttnlvl11.SetActive (true);
			bttnlvl12.SetActive (true);
			bttnlvl13.SetActive (true);
			bttnlvl14.SetActive (true);
			break;
		// From 14 completed levels on, all 15 buttons show, since there is no sixteenth.
		case 14:
			bttnlvl1.SetActive (true);
			bttnlvl2.SetActive (true);
			bttnlvl3.SetActive (true);
			bttnlvl4.SetActive (true);
			bttnlvl5.SetActive (true);
			bttnlvl6.SetActive (true);
			bttnlvl7.SetActive (true);
			bttnlvl8.SetActive (true);
			bttnlvl9.SetActive (true);
			bttnlvl10.SetActive (true);
			bttnlvl11.SetActive (true);
			bttnlvl12.SetActive (true);
			bttnlvl13.SetActive (true);
			bttnlvl14.SetActive (true);
			bttnlvl15.SetActive (true);
			break;
		// Any value outside 0 to 14, including 15 and above or a negative number, also shows all
		// 15.
		default:
			bttnlvl1.SetActive (true);
			bttnlvl2.SetActive (true);
			bttnlvl3.SetActive (true);
			bttnlvl4.SetActive (true);
			bttnlvl5.SetActive (true);
			bttnlvl6.SetActive (true);
			bttnlvl7.SetActive (true);
			bttnlvl8.SetActive (true);
			bttnlvl9.SetActive (true);
			bttnlvl10.SetActive (true);
			bttnlvl11.SetActive (true);
			bttnlvl12.SetActive (true);
			bttnlvl13.SetActive (true);
			bttnlvl14.SetActive (true);
			bttnlvl15.SetActive (true);
			break;
		}
	}
	void Start () {

	}

	// Update is called once per frame
	void Update () {
	}
	/// <summary>
	/// index is the level number bound to the pressed button. Stored as level in SLV, it becomes
	/// Game1's target of 200 + 50 * (index - 1); for example, index 4 needs 350 coins.
	/// </summary>
	public void OnClickSaveLevel(int index){
		levelSave.level = index;
		PlayerPrefs.SetString ("SLV", JsonUtility.ToJson (levelSave));
		// Saved before the scene load so the next scene's Awake can read it.
		SceneManagerCH.LoadScene (3);
	}
}
