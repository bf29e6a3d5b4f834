/*
 * Holds the next button and star sound that LevelManager uses when a level is completed.
 */
using UnityEngine;
using UnityEngine.UI;

public class CompleteScreen : MonoBehaviour
{
	public Button nextButton;
	public AudioSource drawStarSound;

	private void Start()
	{
	}
}
