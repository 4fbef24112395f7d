using System;
using UnityEngine;

/// <summary>
/// List 0 holds the medikits and list 1 the weapons. Gold is the PlayerPrefs key "Gold".
/// </summary>
public class Store_Inventroy : MonoBehaviour
{
	public Inventory_Type[] ref_Inventory_Types;

	[Serializable]
	public class Inventory_Type
	{
		public Inventory_Sub_Type[] ref_Inventory_Sub_Types;
	}

	[Serializable]
	public class Inventory_Sub_Type
	{
		public string inventory_Sub_name;
		public int price;
	}

	public void Set_Total_Gold(int gold)
	{
		PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold", 0) + gold);
	}

	public void Consume_Total_Gold(int gold)
	{
		PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold", 0) - gold);
	}

	public bool isValidPurchase(int price)
	{
		return PlayerPrefs.GetInt("Gold", 0) >= price;
	}

	public void unlockWeapon(string key)
	{
		PlayerPrefs.SetInt(key, 1);
	}

	public void Set_WeaponsList(int weapon_no)
	{
		// The store's convention: active_weapon_no is one more than the weapon's index.
		Singleton<Game_Controller>.Instance.active_weapon_no = weapon_no + 1;
	}

	public void UpdateGunStatus()
	{
		Singleton<Game_Controller>.Instance.ref_Store_ScreenUI.GetComponent<Store_Selection_Handler>().Basic_Store_Settings();
	}
}
