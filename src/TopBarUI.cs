using UnityEngine;

public class TopBarUI : MonoBehaviour
{
	public GameObject[] ref_Buttons;

	private void Awake()
	{
		Game_Controller.Instance.ref_TopBarUI = this;
	}

	/// <summary>
	/// Swaps which of the two buttons shows.
	/// </summary>
	public void ChangeButton()
	{
		for (int i = 0; i < this.ref_Buttons.Length; i++)
		{
			this.ref_Buttons[i].SetActive(!this.ref_Buttons[i].activeSelf);
		}
	}
}
