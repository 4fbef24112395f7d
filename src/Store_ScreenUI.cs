/*
 * On Awake it registers with the controller. SubItemClicked(id) takes medikit id from list 0,
 * deducts its price when gold allows, and adds one to the owned count.
 */
using UnityEngine;

/// <summary>
/// Buys medikits (list 0 of Store_Inventroy). It sits beside Store_Selection_Handler and uses its popups.
/// </summary>
public class Store_ScreenUI : MonoBehaviour
{
	private void Awake()
	{
		Singleton<Game_Controller>.Instance.ref_Store_ScreenUI = this;
	}

	public void SubItemClicked(int id)
	{
		Store_Inventroy inventory = Singleton<Game_Controller>.Instance.ref_Store_Inventory;
		Store_Inventroy.Inventory_Sub_Type medikit = inventory.ref_Inventory_Types[0].ref_Inventory_Sub_Types[id];
		Store_Selection_Handler store = GetComponent<Store_Selection_Handler>();
		// Equal gold is enough: 100 gold buys Medikit_1 at 100 and leaves 0.
		bool bought = inventory.isValidPurchase(medikit.price);
		if (bought)
		{
			inventory.Consume_Total_Gold(medikit.price);
			// The count is kept under the item's name, so a second Medikit_2 purchase sets
			// "Medikit_2" to 2.
			PlayerPrefs.SetInt(medikit.inventory_Sub_name, PlayerPrefs.GetInt(medikit.inventory_Sub_name, 0) + 1);
		}
		// The popup is shown whether or not the purchase succeeded; only one of its two children
		// is active.
		store.ref_buy_Popup.SetActive(true);
		store.ref_comp_buy_Popup.SetActive(bought);
		store.ref_fail_buy_Popup.SetActive(!bought);
	}
}
