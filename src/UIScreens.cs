using UnityEngine;

/// <summary>
/// Screens are numbered from 1: 1 main menu, 2 levels, 3 cars, 4 store, 5 missions, 6 languages.
/// </summary>
public class UIScreens : MonoBehaviour
{
	public GameObject[] ref_Screens;

	private void Awake()
	{
		Game_Controller.Instance.ref_UIScreens = this;
	}

	public void setScreen(int screen_no)
	{
		for (int i = 0; i < this.ref_Screens.Length; i++)
		{
			this.ref_Screens[i].SetActive(i == screen_no - 1);
		}
	}
}
