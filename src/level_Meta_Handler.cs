/*
 * Stores inspector-set per-level data: character and player positions, a time, a reward, the world
 * object and sets of passenger points. Its own lifecycle methods do nothing.
 */
using System;
using UnityEngine;
public class level_Meta_Handler : MonoBehaviour
{
	public Transform ref_charactor_position;
	public Transform ref_Player_Position;
	[Space]
	public float ref_level_Time;
	[Space]
	public int ref_level_reward;
	[Space]
	public GameObject ref_level_World;
	public Passenger_Details[] ref_Passenger_Details;

	private void Awake()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
	[Serializable]
	public class Passenger_Details
	{
		public Transform ref_start_passenger_point;
		public Transform ref_end_passenger_point;
		[Space]
		public Transform ref_start_pick_point;
		public Transform ref_end_pick_point;
	}
}
