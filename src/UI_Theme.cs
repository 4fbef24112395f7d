using System;
using UnityEngine;

public class UI_Theme : MonoBehaviour
{
	public Font[] ref_Text_Font;
	public Sprite[] ref_bg_Sprite;

	/// <summary>
	/// Raised when the language changes; every shown Buttons_Handler relabels itself.
	/// </summary>
	public static event Action ref_Language_UI_Theme;

	public static void ref_updateAllText()
	{
		ref_Language_UI_Theme?.Invoke();
	}
}
