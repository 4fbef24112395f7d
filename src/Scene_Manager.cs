/*
 * Holds an inspector-set array of level objects that its empty lifecycle methods never use.
 */
using UnityEngine;

public class Scene_Manager : MonoBehaviour
{
	public GameObject[] ref_Total_Levels;

	private void Awake()
	{
		for (int i = 0; i < this.ref_Total_Levels.Length; i++)
		{
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
