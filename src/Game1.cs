/*
 * Runs a level variant of the clicker in which the score starts at zero. Taps add coins in the
 * same tiers as Game, and workers bought in the main game add passive coins. Awake takes
 * workersCount from the SV save and the chosen level from SLV, and Start derives the score target
 * from that level. Update ends the level once the target is reached: it records the level as
 * completed in SLV and loads scene 4. Nothing else in this mode is written to PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Game1 : MonoBehaviour {

	public GameObject rotateimage;
	public Image clickobjimage;
	public GameObject instprefab;
	public GameObject instprefabmonet;

	public GameObject prefabmonet;
	private GameObject prefabmonetclon;
	public GameObject prefabplus1;
	private GameObject prefabplus1Clone;
	public GameObject prefabplus2;
	private GameObject prefabplus2Clone;
	public GameObject prefabplus3;
	private GameObject prefabplus3Clone;
	public GameObject prefabplus4;
	private GameObject prefabplus4Clone;
	public GameObject prefabplus5;
	private GameObject prefabplus5Clone;
	public GameObject prefabplus10;
	private GameObject prefabplus10Clone;
	public GameObject prefabplus20;
	private GameObject prefabplus20Clone;
	[Header("панель очков")]
	public GameObject PanelScore;
	public Text scoreText; 
	public Text scoreInSec;

	private int score;
	private int scoreclick;
	private int clicksBefore;
	private int clicksAfter;
	private float deltascore;
	private int workersCount = 0;
	/// <summary>
	/// Set once in Start from workersCount, which nothing in this class changes.
	/// </summary>
	private float pauseSec;
	private float pauseSecStart = 10f;
	private string scoreString="0";
	private string coinsSuffix=" Gold Coins";
	private string perSecondSuffix=" per second";

	private Save svl=new Save();

	/// <summary>
	/// Stays 1 when no SLV save exists.
	/// </summary>
	private int level=1;
	private SLevel levelSave = new SLevel();
	private int scoretarget;
	// Use this for initialization

	void Awake () {
		if (PlayerPrefs.HasKey ("SV")) {
			// Only workersCount is taken from the main save. The score and shop data there are
			// left alone.
			svl = JsonUtility.FromJson<Save> (PlayerPrefs.GetString("SV"));
			workersCount = svl.workersCount;
		}
		if (PlayerPrefs.HasKey ("SLV")) {
			levelSave = JsonUtility.FromJson<SLevel> (PlayerPrefs.GetString("SLV"));
			level = levelSave.level;
		}
	}
	

	void Start () {

		pauseSec = pauseSecStart / workersCount;
		StartCoroutine (BonusPerSec ());
		StartCoroutine (TimeSecMer ());
		// The target grows by 50 per level: level 1 needs 200 coins and level 3 needs 300.
		scoretarget = 200 + 50 * (level-1);
	}
	
	// Update is called once per frame
	void Update () {
		rotateimage.transform.Rotate (0, 0, -Time.deltaTime);
		// Shown as progress, for example "120/200 Gold Coins".
		scoreString=score.ToString()+"/"+scoretarget.ToString();
		scoreText.text= coinsSuffix.Insert(0, scoreString);
		scoreInSec.text=deltascore.ToString("F")+perSecondSuffix;
		if (score >= scoretarget) {
			// levelSave still holds the level loaded in Awake, so this write keeps it and sets
			// levelcomplited to the same number.
			levelSave.levelcomplited = level;
			PlayerPrefs.SetString ("SLV", JsonUtility.ToJson (levelSave));
			SceneManagerCH.LoadNoLevelScene (4);
		}
	}

	void OnApplicationPause(bool pause) {
	}



	//обработка нажатия основных кнопок
	public void OnMouseDown () {
		clickobjimage.rectTransform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
	}

	public void OnMouseUp () {
		clickobjimage.rectTransform.localScale = new Vector3(1f, 1f, 1f);
	}

	public void OnClick () {
		GameObject.Find ("Click audio").GetComponent<AudioSource> ().Play ();
		prefabmonetclon=Instantiate (prefabmonet, instprefabmonet.transform.position, Quaternion.identity);

		// Same tiers as Game.OnClick, chosen by the score before the tap.
		if(score<300){
			scoreclick+=1;
			score+=1;
			prefabplus1Clone = Instantiate (prefabplus1, instprefab.transform.position, Quaternion.identity);
		}else if(score<1000){
			scoreclick+=2;
			score+=2;
			prefabplus2Clone = Instantiate (prefabplus2, instprefab.transform.position, Quaternion.identity);
		}
		else if(score<5000){
			scoreclick+=3;
			score+=3;
			prefabplus3Clone = Instantiate (prefabplus3, instprefab.transform.position, Quaternion.identity);
		}else if(score<25000){
			scoreclick+=4;
			score+=4;
			prefabplus4Clone = Instantiate (prefabplus4, instprefab.transform.position, Quaternion.identity);
		}else if(score<100000){
			scoreclick+=5;
			score+=5;
			prefabplus5Clone = Instantiate (prefabplus5, instprefab.transform.position, Quaternion.identity);
		}else if(score<500000){
			scoreclick+=10;
			score+=10;
			prefabplus10Clone = Instantiate (prefabplus10, instprefab.transform.position, Quaternion.identity);
		}else{
			scoreclick+=20;
			score+=20;
			prefabplus20Clone = Instantiate (prefabplus20, instprefab.transform.position, Quaternion.identity);
		}
	}
	IEnumerator BonusPerSec (){
		while (true) {
			if(workersCount>0){
				score++;
			}	
			// Waits pauseSec between checks, whether or not a coin was added.
			yield return new WaitForSeconds(pauseSec);
		}
	}

	IEnumerator TimeSecMer(){
		while (true) {
			clicksBefore=scoreclick;
			yield return new WaitForSeconds (0.3f);
			clicksAfter=scoreclick;
			if (workersCount > 0) {
				// Same taps over 0.3 s formula as Game.TimeSecMer.
				deltascore = 1 / pauseSec+(clicksAfter - clicksBefore) / .3f;
			} else {
				deltascore = (clicksAfter - clicksBefore) / .3f;
			}
		}
	}

}
