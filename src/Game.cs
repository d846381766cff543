/*
 * Runs the main clicker scene. Taps add coins in tiers set by the current score, shop purchases
 * raise a worker count that drives passive income, and a sampling coroutine computes the rate
 * shown on screen. Awake restores score, workers and shop prices and levels from JSON stored under
 * the PlayerPrefs keys SV and DSV, and credits coins for the time spent away. OnApplicationPause
 * and Gomenu write both keys back. Item, Save, SLevel and DateSave are the serializable records
 * behind the shop list and these saves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Game : MonoBehaviour {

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
	[Header("панель магазина")]
	public GameObject PanelShop;
	public Text psptext;
	[Header("панель СМС")]
	public GameObject PanelSMS;
	public Text smstext;
	[Header("shop")]
	public List<Item> shopItems=new List<Item>();
	[Header("текст на кнопки")]
	public Text[] bttnName=new Text[5];
	public Text[] bttnCost=new Text[5];
	public Text[] bttnLevel=new Text[5];

	private int score;
	/// <summary>
	/// Running total of coins earned by taps only. TimeSecMer reads it before and after each sample
	/// to get the tap rate.
	/// </summary>
	private int scoreclick;
	private int clicksBefore;
	private int clicksAfter;
	private float deltascore;
	/// <summary>
	/// Sum of bonusPower over all purchases. Passive income is workersCount / pauseSecStart coins
	/// per second.
	/// </summary>
	private int workersCount = 0;
	/// <summary>
	/// Seconds between passive coins, pauseSecStart / workersCount. With no workers this float
	/// division gives positive infinity, which is why BonusPerSec and TimeSecMer check workersCount
	/// before using it.
	/// </summary>
	private float pauseSec;
	private float pauseSecStart = 10f;
	private string scoreString="0";
	private string coinsSuffix=" Gold Coins";
	private string levelPrefix="Level: ";
	private string perSecondSuffix=" per second";
	private string missingPrefix="You missing ";
	private string daysSuffix="days ";
	private string hoursSuffix="h. ";
	private string minutesSuffix="m. ";
	private string secondsSuffix="sec.";

	private Save sv=new Save();
	private DateSave dsv=new DateSave();
// Use this for initialization
	void Awake (){// считывание сохранения
		if (PlayerPrefs.HasKey ("SV")) {
			// The saved arrays are copied back by position, so each must have at least
			// shopItems.Count entries or the loop throws.
			sv = JsonUtility.FromJson<Save> (PlayerPrefs.GetString("SV"));
			score = sv.score;
			workersCount = sv.workersCount;
			for (int i = 0; i < shopItems.Count; i++) {
				shopItems [i].levelofItem = sv.levelofItem [i];
				shopItems [i].costItem = sv.costItem [i];	
			}
		}		
		if (PlayerPrefs.HasKey ("DSV")) {
			dsv = JsonUtility.FromJson<DateSave> (PlayerPrefs.GetString("DSV"));//дата сохранения
			// Rebuilds the local time of the last save from its seven stored parts, from year down
			// to milliseconds.
			DateTime savedDate = new DateTime (dsv.dateS[0], dsv.dateS[1], dsv.dateS[2], dsv.dateS[3], dsv.dateS[4], dsv.dateS[5], dsv.dateS[6]);
			TimeSpan ts = DateTime.Now - savedDate;
			// Offline income matches the live rate: 3 workers away for one hour give 3600 * 3 / 10
			// = 1080 coins, truncated to int.
			int bonusp=(int)(ts.TotalSeconds * (workersCount / pauseSecStart));
			PanelSMS.SetActive (true);
			smstext.text=missingPrefix+(ts.Days).ToString()+daysSuffix+(ts.Hours).ToString()+hoursSuffix+(ts.Minutes).ToString()+minutesSuffix+(ts.Seconds).ToString()+secondsSuffix+"\n"+"Your bonus "+bonusp.ToString()+coinsSuffix;
			score+=bonusp;
		} else {
			// No DSV key means nothing has been saved yet, so a fixed 50 coins is granted. Once
			// DSV exists this branch is skipped.
			PanelSMS.SetActive (true);
			smstext.text="Your bonus 50 Gold Coins. Come back tomorrow to get more.";
			score+=50;
		}
	
	}
	
	void Start () {//запуск сопрограмм

		pauseSec = pauseSecStart / workersCount;
		StartCoroutine (BonusPerSec ());
		StartCoroutine (TimeSecMer ());
		UpdButtnText ();
	}
	
	void Update () {//обновление текстовых полей
		
		// Rotate takes degrees, so the image turns -1 degree per second about z at any frame rate.
		rotateimage.transform.Rotate (0, 0, -Time.deltaTime);
		scoreString=score.ToString();
		// Inserting at index 0 prepends the number, so 120 becomes "120 Gold Coins".
		scoreText.text= coinsSuffix.Insert(0, scoreString);
		psptext.text= scoreString;
		scoreInSec.text=deltascore.ToString("F")+perSecondSuffix;
	}

	void OnApplicationPause(bool pause) {
		// Only the transition into pause saves. Gomenu repeats the same steps, so any change to
		// the save layout must be made in both places.
		if (pause == true) {// сохранение данных для выхода из игры
			sv.score=score;
			sv.workersCount = workersCount;
			// The arrays are reallocated on each save so their length matches the current shop
			// list.
			sv.levelofItem = new int[shopItems.Count];
			sv.costItem = new int[shopItems.Count];
			for (int i = 0; i < shopItems.Count; i++) {
				sv.levelofItem [i] = shopItems[i].levelofItem;
				sv.costItem[i] = shopItems[i].costItem;
			}

			dsv.dateS[0] = DateTime.Now.Year;
			dsv.dateS[1] = DateTime.Now.Month;
			dsv.dateS[2] = DateTime.Now.Day;
			dsv.dateS[3] = DateTime.Now.Hour;
			dsv.dateS[4] = DateTime.Now.Minute;
			dsv.dateS[5] = DateTime.Now.Second;
			dsv.dateS[6] = DateTime.Now.Millisecond;

			PlayerPrefs.SetString("SV",JsonUtility.ToJson(sv));
			PlayerPrefs.SetString("DSV",JsonUtility.ToJson(dsv));
		}
	}

	public void UpdButtnText(){// обновление текстовых данных кнопок в магазине
		for (int i = 0; i < shopItems.Count; i++) {
			bttnName[i].text=shopItems[i].name;
			bttnCost[i].text=shopItems[i].costItem.ToString()+coinsSuffix;
			bttnLevel [i].text = levelPrefix+shopItems [i].levelofItem.ToString ();
		}
	}

	public void ShowPanelShop(){// панели магазина
		PanelShop.SetActive (true);
		PanelScore.SetActive (false);

	}
	public void ClosePanelShop(){// закрытие панелей магазина
		// Toggles both panels. From the state ShowPanelShop leaves, this returns to the score
		// panel.
		PanelShop.SetActive (!(PanelShop.activeSelf));
		PanelScore.SetActive (!(PanelScore.activeSelf));
	}
	public void ClosePanelSMS(){
		PanelSMS.SetActive (false);
	}
	public void shopBttn_addBonus(int index){//обработка нажатия кнопок в магазине
		
		// index comes from the pressed button and must be a valid shopItems position.
		if (score >= shopItems[index].costItem) {
			score -= shopItems[index].costItem;
			// Price grows 30% per purchase and is truncated: 100 becomes 130, and 15 becomes 19.
			shopItems[index].costItem =(int)(shopItems[index].costItem*1.3);
			shopItems [index].levelofItem++;
			workersCount +=shopItems[index].bonusPower ;
			// Recomputed here so the next BonusPerSec wait uses the new interval. For example, 10
			// workers give one coin per second.
			pauseSec = pauseSecStart / workersCount;

			UpdButtnText ();
		} else {
			Debug.Log ("не хватает денег");
			PanelSMS.SetActive (true);
			smstext.text="Not enough money";
		}
	}
	//обработка нажатия основных кнопок
	public void OnMouseDown () {
		clickobjimage.rectTransform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
	}

	public void OnMouseUp () {
		clickobjimage.rectTransform.localScale = new Vector3(1f, 1f, 1f);
	}

	public void OnClick () {
		// Looked up by name on every tap, so an object named Click audio with an AudioSource must
		// exist in the scene.
		GameObject.Find ("Click audio").GetComponent<AudioSource> ().Play ();
		prefabmonetclon=Instantiate (prefabmonet, instprefabmonet.transform.position, Quaternion.identity);

		// The tier depends on the score before the tap. At 299 a tap adds 1, reaching 300, and the
		// next tap adds 2. Each tier spawns its matching label prefab.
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
	
	public void Gomenu(){//логика перехода в меню при нажатии на кнопку

		sv.score=score;
		sv.workersCount = workersCount;
		sv.levelofItem = new int[shopItems.Count];
		sv.costItem = new int[shopItems.Count];
		for (int i = 0; i < shopItems.Count; i++) {
			sv.levelofItem [i] = shopItems[i].levelofItem;
			sv.costItem[i] = shopItems[i].costItem;
		}

		dsv.dateS[0] = DateTime.Now.Year;
		dsv.dateS[1] = DateTime.Now.Month;
		dsv.dateS[2] = DateTime.Now.Day;
		dsv.dateS[3] = DateTime.Now.Hour;
		dsv.dateS[4] = DateTime.Now.Minute;
		dsv.dateS[5] = DateTime.Now.Second;
		dsv.dateS[6] = DateTime.Now.Millisecond;

		PlayerPrefs.SetString("SV",JsonUtility.ToJson(sv));	
		PlayerPrefs.SetString("DSV",JsonUtility.ToJson(dsv));

		// Saves exactly as OnApplicationPause does, then asks SceneManagerCH for index 0.
		SceneManagerCH.LoadNoLevelScene(0);
	}

#region logic bonus methods
	IEnumerator BonusPerSec (){// бонус на количество очков в секунду за счет работников
		while (true) {
			if(workersCount>0){
				score++;
			}	
			// With no workers the loop keeps polling every second, so a later purchase takes
			// effect without restarting it.
			yield return new WaitForSeconds(workersCount > 0 ? pauseSec : 1f);
		}
	}

	IEnumerator TimeSecMer(){// подсчёт очков в секунду для отображения
		while (true) {
			// Sampling scoreclick rather than score keeps passive coins out of the tap rate. For
			// example, 2 tap coins in the window read as 6.67.
			clicksBefore=scoreclick;
			yield return new WaitForSeconds (0.3f);
			clicksAfter=scoreclick;
			if (workersCount > 0) {
				// Taps are sampled over 0.3 s and divided by 0.3; worker rate is 1/pauseSec, e.g.
				// 2.5 s gives 0.4 per second.
				deltascore = 1 / pauseSec+(clicksAfter - clicksBefore) / .3f;
			} else {
				deltascore = (clicksAfter - clicksBefore) / .3f;
			}
		}
	}
#endregion
}

/// <summary>
/// Shop entry set in the Inspector. costItem and levelofItem change with purchases and are saved;
/// name and bonusPower come only from the Inspector.
/// </summary>
[System.Serializable]
public class Item{// класс Item

	[Tooltip("Название используется в кнопках")]
	public string name;
	[Tooltip("Цена товара")]
	public int costItem;
	[Tooltip("Уровень бонуса")]
	public int levelofItem;
	[Tooltip("Cила бонуса")]
	public int bonusPower;

}

/// <summary>
/// Serialized under SV, with both arrays parallel to shopItems by index.
/// </summary>
[System.Serializable]
public class Save{// класс для сохранения данных
	public int score;
	public int[] levelofItem;
	public int workersCount;
	public int[] costItem;
}

/// <summary>
/// Stored under SLV. level is the one picked in the level menu, and levelcomplited is written when
/// a level's target is reached.
/// </summary>
[System.Serializable]
public class SLevel{
	public int level;
	public int levelcomplited;
}
/// <summary>
/// Holds the year, month, day, hour, minute, second and millisecond of the last save, stored under
/// DSV.
/// </summary>
[System.Serializable]
public class DateSave{ // класс для сохранения даты выхода из игры

	 public int[] dateS=new int[7];
}
