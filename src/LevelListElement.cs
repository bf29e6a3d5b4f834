/*
 * Displays one level in the level grid: state images, three star slots, its number and a load
 * button. The state methods act only on true; false changes nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelListElement : MonoBehaviour
{
	public GameObject disabledImage;

	public GameObject activeImage;

	public GameObject completedImage;

	public LoadLevelButton button;

	public GameObject startsPanel;

	public Text numberText;

	private void Start()
	{
	}

	public void IsLevelCompleted(bool val)
	{
		if (val)
		{
			this.activeImage.SetActive(false);
			this.disabledImage.SetActive(false);
			this.completedImage.SetActive(true);
		}
	}

	public void isLevelNextActive(bool val)
	{
		if (val)
		{
			this.disabledImage.SetActive(false);
			this.completedImage.SetActive(false);
			this.activeImage.SetActive(true);
		}
	}

	public void isLevelLocked(bool val)
	{
		if (val)
		{
			// Locking hides the button, so the level cannot be started; the other images are not
			// reset.
			this.disabledImage.SetActive(true);
			this.button.gameObject.SetActive(false);
		}
	}

	public void SetNumber(int number)
	{
		this.numberText.text = string.Empty + number;
	}

	public void DisplayStar(int number, bool enable)
	{
		// When the star is earned, the child star_n is hidden; otherwise star_n_a is hidden. Both
		// children must exist, or FindChild returns null and this throws.
		string notEarnedName = "star_" + number + "_a";
		string earnedName = "star_" + number;
		string hiddenName = (!enable) ? notEarnedName : earnedName;
		this.startsPanel.transform.FindChild(hiddenName).gameObject.SetActive(false);
	}
}
