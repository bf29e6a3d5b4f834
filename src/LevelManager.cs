/*
 * Runs a level scene. At start it claims the static instance, resets time scale, starts the level
 * music, keeps the screen awake and sizes the camera by aspect. On completion it lowers the music
 * and plays the tadam sound, then opens the complete screen. It saves the earned stars and the
 * completed flag through MadLevelProfile, hides the UI, reveals the stars one by one and then
 * offers the next level. DesperateSituation instead shows a failure screen after two seconds.
 */
using UnityEngine;
using System.Collections;

public class LevelManager : MonoBehaviour
{
	public delegate void OnLevelCompleteEvent();

	public CompleteScreen completeScreen;

	public GameObject desperateSituationScreen;

	public StarCounterManager starCounterManager;

	public StarPanelItem[] completeStarsItems;

	public GameObject uiElementsPanel;

	public bool isLevelCompleted;

	public static LevelManager instance;

	public LevelSettings levelSettings;

	public event OnLevelCompleteEvent OnComplete;

	public void Awake()
	{
		EventDispatcher<LevelMessageEvent>.OnEvent += this.OnLevelMessage;
		// A destroyed manager from an earlier scene compares equal to null under Unity's equality,
		// so each new scene's manager takes over.
		if (LevelManager.instance == null)
		{
			LevelManager.instance = this;
		}
	}

	private void OnDestroy()
	{
		EventDispatcher<LevelMessageEvent>.OnEvent -= this.OnLevelMessage;
	}

	private void Start()
	{
		// Time.timeScale is global and outlives scene loads, so it is reset here.
		Time.timeScale = 1f;
		base.StartCoroutine(SoundsManager.instance.PlayLevelBackgroundMusic(MadLevelManager.MadLevel.currentLevelName));
		// The screen stays on during a level.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		print("SLEEP TIMEOUT:" + Screen.sleepTimeout + "," + SleepTimeout.NeverSleep);
		this.ConfigureMainCamera();
	}

	private void ConfigureMainCamera()
	{
		Camera mainCamera = Camera.main;
		// The aspect is truncated: 4:3 is 1.333, which gives 13 and the iPad size. 16:9 is 1.777,
		// which gives 17 and falls to 3.7, unless the aspect is exactly 1.5 with a positive level
		// setting.
		int aspectTimesTen = (int)(mainCamera.aspect * 10f);
		Rect rect = mainCamera.rect;
		print("SSSSSSSSSS:" + mainCamera.aspect + "/" + aspectTimesTen + ":" + Screen.width + ":" + Screen.height + ":" + ((float)Screen.width / Screen.height * 100f));
		if (aspectTimesTen == 13)
		{
			if (this.levelSettings)
			{
				mainCamera.orthographicSize = this.levelSettings.IPadCameraSize;
			}
			else
			{
				mainCamera.orthographicSize = 4.4f;
			}
		}
		else if (mainCamera.aspect == 1.5f && this.levelSettings != null && this.levelSettings.Ratio_1_5_CameraSize > 0f)
		{
			mainCamera.orthographicSize = this.levelSettings.Ratio_1_5_CameraSize;
		}
		else
		{
			mainCamera.orthographicSize = 3.7f;
		}
		mainCamera.rect = rect;
	}

	public void OnLevelMessage(Event<LevelMessageEvent> obj)
	{
	}

	public void CompleteLevel()
	{
		this.OnLevelComplete();
	}

	protected void OnLevelComplete()
	{
		base.StartCoroutine(this.StopMusicAndPlayTadaaa());
		this.completeScreen.gameObject.SetActive(true);
		// Writes star_1 to star_N as true for N earned stars, the keys the level list reads. None
		// are set false, so a lower later score leaves the earlier stars saved.
		for (int i = 0; i < this.starCounterManager.starsCountValue; i++)
		{
			MadLevelManager.MadLevelProfile.SetLevelBoolean(MadLevelManager.MadLevel.currentLevelName, "star_" + (i + 1), true);
		}
		MadLevelManager.MadLevelProfile.SetCompleted(MadLevelManager.MadLevel.currentLevelName, true);
		this.isLevelCompleted = true;
		this.uiElementsPanel.SetActive(false);
		base.StartCoroutine(this.OnLevelCompleteAnimations());
		if (this.OnComplete != null)
		{
			this.OnComplete();
		}
	}

	private IEnumerator StopMusicAndPlayTadaaa()
	{
		SoundsManager.instance.lowSoundSnapshot.TransitionTo(2f);
		yield return new WaitForSeconds(0.2f);
		SoundsManager.instance.PlayLevelCompleteTadamSound(1f);
	}

	private IEnumerator OnLevelCompleteAnimations()
	{
		yield return new WaitForSeconds(1f);
		// completeStarsItems needs at least starsCountValue entries. After a 1 s wait, each star
		// takes 0.7 s; with 3 stars the next button appears about 3.1 s after completion, and only
		// if a next level exists.
		for (int i = 0; i < this.starCounterManager.starsCountValue; i++)
		{
			print("----Activate");
			this.completeStarsItems[i].Activate();
			this.completeScreen.drawStarSound.Play();
			yield return new WaitForSeconds(0.7f);
		}
		if (this.isLevelCompleted && MadLevelManager.MadLevel.HasNext(MadLevelManager.MadLevel.Type.Level))
		{
			this.completeScreen.nextButton.gameObject.SetActive(true);
		}
	}

	public void DesperateSituation()
	{
		print("GameOver");
		base.StartCoroutine(this.DesperateSituationCoroutine());
	}

	private IEnumerator DesperateSituationCoroutine()
	{
		yield return new WaitForSeconds(2f);
		SoundsManager.instance.PlayDesperateSituationSound();
		yield return new WaitForEndOfFrame();
		this.uiElementsPanel.SetActive(false);
		// isLevelCompleted is also set here, so it is true after either ending.
		this.isLevelCompleted = true;
		this.desperateSituationScreen.SetActive(true);
	}

	public void Notify(object ev)
	{
		print("Notify not implemented");
	}
}
