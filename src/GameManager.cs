/*
 * Keeps one persistent manager across scenes: the first instance survives scene loads and any
 * later one is destroyed. It picks Russian or English from the system language. Scenes load
 * through MadLevel asynchronously, and every load shares one loadingAsync field that a coroutine
 * polls to drive the loading screen. Because the object persists, those coroutines outlive the
 * scene being replaced.
 */
using System;
using UnityEngine;
using System.Collections;
using MadLevelManager;
using System.Linq;

public class GameManager : MonoBehaviour
{
	public static GameManager instance;

	public SoundsManager soundManager;

	public LoadingScreen loadingScreen;

	public const string CONSTRUCTION_WORLD_ID = "construction_world";

	public const string MAIN_WORLD_ID = "main_world";

	private AsyncOperation loadingAsync;

	private SystemLanguage _lang;

	private GameSettings _settings = new GameSettings();

	/// <summary>
	/// Seconds passed to Screen.sleepTimeout by the level list screen.
	/// </summary>
	public int timeForSleepapbleScreen = 30;

	public SystemLanguage Language
	{
		get
		{
			return this._lang;
		}
	}

	public GameSettings Settings
	{
		get
		{
			return this._settings;
		}
	}

	private void Awake()
	{
		if (instance == null)
		{
			instance = this;
			base.gameObject.name = "GameManager";
			UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
		}
		else
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		// This runs in both branches, because Destroy takes effect at frame end, so a duplicate
		// still sets its own language. Russian and Belarusian map to Russian, and all other
		// languages map to English.
		SystemLanguage[] russianLanguages = new SystemLanguage[]
		{
			SystemLanguage.Russian,
			SystemLanguage.Belarusian
		};
		print("lang:" + Application.systemLanguage);
		if (russianLanguages.Contains(Application.systemLanguage))
		{
			this._lang = SystemLanguage.Russian;
		}
		else
		{
			this._lang = SystemLanguage.English;
		}
	}

	private void Start()
	{
		if (this.soundManager == null)
		{
			this.soundManager = UnityEngine.Object.FindObjectOfType<SoundsManager>();
		}
		if (this.loadingScreen == null)
		{
			this.loadingScreen = base.GetComponentInChildren<LoadingScreen>();
		}
		// StartSounds begins only if this manager starts in the Start scene; since the object
		// persists, Start does not run again on later loads.
		if (MadLevel.currentLevelName == "Start")
		{
			StartCoroutine(this.soundManager.StartSounds());
		}
	}

	public void LoadLevelByName(string name)
	{
		this.loadingAsync = MadLevel.LoadLevelByNameAsync(name);
		StartCoroutine(this.CheckLoadingLevelAsync());
	}

	public void OpenStartScene()
	{
		this.loadingAsync = MadLevel.LoadLevelByNameAsync("Start");
		StartCoroutine(this.CheckLoadingLevelAsync());
	}

	public void OpenWorldsMap()
	{
		this.loadingAsync = MadLevel.LoadLevelByNameAsync("WorldsMap");
		StartCoroutine(this.CheckLoadingLevelAsync());
	}

	private IEnumerator CheckLoadingLevelAsync()
	{
		// If the load finished before the first check, the loading screen is never shown. Each new
		// load overwrites loadingAsync, so a running poll switches to the newest operation;
		// progress is the AsyncOperation's 0 to 1 value.
		if (this.loadingAsync != null && !this.loadingAsync.isDone)
		{
			this.loadingScreen.gameObject.SetActive(true);
			while (!this.loadingAsync.isDone)
			{
				this.loadingScreen.SetProgress(this.loadingAsync.progress);
				yield return null;
			}
			this.loadingScreen.gameObject.SetActive(false);
		}
	}

	public void OpenCurrentLevelsMap()
	{
		this.loadingAsync = MadLevel.LoadLevelByNameAsync("LevelsList");
		StartCoroutine(this.CheckLoadingLevelAsync());
	}

	public void OpenNextLevel()
	{
		this.loadingAsync = MadLevel.LoadNextAsync();
		StartCoroutine(this.CheckLoadingLevelAsync());
	}

	public void LoadLevelAndClickSound(MadLevelIcon icon)
	{
		// The click sound plays before the load begins, and icon.level must be set.
		SoundsManager.instance.PlayClickSound();
		this.loadingAsync = MadLevel.LoadLevelByNameAsync(icon.level.name);
		StartCoroutine(this.CheckLoadingLevelAsync());
	}

	public void OpenConstructionWorld()
	{
		this.loadingAsync = MadLevel.LoadLevelByNameAsync("ConstructionWorld");
		StartCoroutine(this.CheckLoadingLevelAsync());
	}

	public void OpenPrevGroup()
	{
		print("----- group" + MadLevel.currentGroupName);
		this.loadingAsync = MadLevel.LoadPreviousAsync(MadLevel.Type.Other);
		StartCoroutine(this.CheckLoadingLevelAsync());
	}

	public void OpenYoutubeUrl()
	{
		Application.OpenURL("http://www.youtube.com/playlist?list=PLAYLIST_ID");
	}

	public void RestartCurrentLevel()
	{
		this.loadingAsync = MadLevel.ReloadCurrentAsync();
		StartCoroutine(this.CheckLoadingLevelAsync());
	}

	public void ResetPlayerProgress()
	{
		// Calls MadLevelProfile.Reset on the profile that LevelManager writes completion and star
		// flags to.
		MadLevelProfile.Reset();
	}
}
