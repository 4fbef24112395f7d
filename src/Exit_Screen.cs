/*
 * Exit confirmation panel that also shows a row of promoted games. On enable it copies each
 * entry's sprite onto its Image. A tapped entry opens that entry's link, and the YES/NO buttons
 * either quit the application or close the panel. Every click plays the button sound and waits 0.1
 * seconds in a coroutine before acting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Exit_Screen : MonoBehaviour {
	public Ref_HotGames_Meta[] ref_Hot_Games;

	private void OnEnable () {
		Set_Images ();
	}
	
	//used to call all the button clicks
	public void ButtonClicked(int Id) {

		// Id is used directly as the array index, not the entry's iD field, so an index outside
		// ref_Hot_Games throws after the sound has played.
		StartCoroutine(buttonClick(Id));
	}

	private IEnumerator buttonClick(int Id)
	{
		Game_Controller.Instance.ref_soundController._BtnSound();
		yield return new WaitForSeconds(0.1f);

		Application.OpenURL(ref_Hot_Games[Id].game_Link);
	}

	public void BaiscButton(string name)
	{
		StartCoroutine(basicButtonClick(name));
	}

	private IEnumerator basicButtonClick(string name)
	{

		Game_Controller.Instance.ref_soundController._BtnSound();
		yield return new WaitForSeconds(0.1f);

		switch (name)
		{

			case "YES":
				Application.Quit();
				break;

			case "NO":

				// adno is incremented on each MainMenuUI Awake, so the banner is shown here only
				// once the menu has been loaded more than ten times.
				if (PlayerPrefs.GetInt ("adno",0) > 10)
				{
					GameObject.Find ("Admob").GetComponent<GoogleMobileAdsDemoScript> ().ShowBanner ();

				}
				gameObject.SetActive (false);
				break;

			default:
				break;

		}
	}

	private void Set_Images()
	{
		for (int i = 0; i <ref_Hot_Games.Length; i++)
		{
			ref_Hot_Games [i].game_Image.GetComponent <Image> ().sprite = ref_Hot_Games [i].game_Sprite;
		}
	}

	[System.Serializable]
	public class Ref_HotGames_Meta {
		public string item_Name;
		public int iD;
		public Sprite game_Sprite;
		public Image game_Image;
		public string game_Link;
	}

	// Use this for initialization
	 void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
