/*
 * Reports a failed game through the shared Game_play_Handler when a balloon-tagged collider enters
 * this trigger.
 */
using UnityEngine;

public class Game_Over_Script : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "simple_baloon" || other.gameObject.tag == "safe_baloon" || other.gameObject.tag == "danger_baloon")
		{
			Singleton<Game_Controller>.Instance.ref_GP_Handler.GameFailed();
		}
	}
}
