/*
 * Shows only the objects marked for the current language. Every GameObject, inactive ones
 * included, whose name holds (Lang:RU) or (Lang:EN) is activated when that tag matches
 * GameManager's language and deactivated otherwise. Other names are left untouched.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class I18n_GameObjects : MonoBehaviour
{
	private Regex _regex = new Regex(@"\(Lang:(RU|EN)\)");

	private void Start()
	{
		GameObject[] gameObjects = (GameObject[])Resources.FindObjectsOfTypeAll(typeof(GameObject));
		foreach (GameObject gameObject in gameObjects)
		{
			Match match = this._regex.Match(gameObject.name);
			if (match.Success)
			{
				print("LANG:" + gameObject.name + "/" + (match.Groups[1].Value == "RU" && GameManager.instance.Language == SystemLanguage.Russian));
				// Example: a Russian setting activates Title (Lang:RU) and deactivates Title
				// (Lang:EN).
				if (match.Groups[1].Value == "RU" && GameManager.instance.Language == SystemLanguage.Russian)
				{
					gameObject.SetActive(true);
				}
				else
				{
					gameObject.SetActive(false);
					if (match.Groups[1].Value == "EN" && GameManager.instance.Language == SystemLanguage.English)
					{
						gameObject.SetActive(true);
					}
					else
					{
						gameObject.SetActive(false);
					}
				}
			}
		}
	}
}
