/*
 * Loading screen that spins an image every frame. Two seconds after Start it begins loading the
 * next scene asynchronously: either the scene named in next_Scene or the one for the selected
 * mission.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class loadingScene : MonoBehaviour {
	public GameObject ref_Loadig_Bar;
	private AsyncOperation ref_Loading_Sync;
	private bool canLoad;
	public bool isGamePlay;
	public string next_Scene;
	public string[] ref_sceneList;

	public GameObject ref_Image;

	public enum SceneType
	{
		none,
		home,
		restart,
		mainUI
	}
	public SceneType ref_selectSceneType;

	public Image BG_Image;
	public Sprite[] Bg_Sprites;


	// Use this for initialization
	void Start () {
		Invoke ("startnextScene", 2);
	}

	void startnextScene()
	{
		// isGamePlay selects next_Scene; otherwise missions count from 1, so mission 1 loads
		// ref_sceneList[0].
		if (isGamePlay)
		{
			ref_Loading_Sync = SceneManager.LoadSceneAsync ("" + next_Scene);
		}
		 
		else
			ref_Loading_Sync = SceneManager.LoadSceneAsync ("" + ref_sceneList [Game_Controller.Instance.selected_Mission -1]);

		canLoad = true;
	}

	void Update () {
		// -50 degrees per second about z turns the image clockwise at a speed independent of frame
		// rate.
		ref_Image.transform.Rotate (0f, 0f, -50f * Time.deltaTime);
	}

}
