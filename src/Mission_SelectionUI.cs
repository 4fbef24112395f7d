/*
 * Holds the mission entries and registers itself with the game controller on Awake.
 */
using UnityEngine;

public class Mission_SelectionUI : MonoBehaviour
{
	public GameObject[] ref_total_missions;

	private void Awake()
	{
		Game_Controller.Instance.ref_Mission_SelectionUI = this;
	}
}
