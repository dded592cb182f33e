/*
 * Shows a one-time offer: accepting sets a stored flag so CheckShow returns false, grants souls
 * and gems, and opens a store page.
 */
using UnityEngine;

public class MoreGamePage : MonoBehaviour
{
	public static bool CheckShow()
	{
		return PlayerPrefs.GetInt(MoreGamePage._key, 0) == 0;
	}

	public void ButtonSwordMan()
	{
		PlayerPrefs.SetInt(MoreGamePage._key, 1);
		GameData.AddNumSouls(5000);
		GameData.AddNumGems(50);
		Application.OpenURL("market://details?id=com.swordman.monsterhunter");
		base.gameObject.SetActive(false);
	}

	public void HideAll()
	{
		base.gameObject.SetActive(false);
	}

	private static string _key = "MoreGame";
}
