using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using MadLevelManager;

public class ConstructionLevelsScreen : MonoBehaviour
{
	public Canvas canvasGrid;

	public LevelListElement levelElementTemplate;

	private GridLayoutGroup grid;

	public int colonsCount = 6;

	public int rowsCount = 3;

	private void Start()
	{
		this.grid = this.canvasGrid.GetComponent<GridLayoutGroup>();
		this.ConfigureGrid();
		this.DrawLevelElements();
		Screen.sleepTimeout = GameManager.instance.timeForSleepapbleScreen;
	}

	private void ConfigureGrid()
	{
	}

	private void DrawLevelElements()
	{
		// Lays out one element per level in the "Construction" group, with its lock state, stars
		// and number.
		string[] allLevelNames = MadLevel.GetAllLevelNames(MadLevel.Type.Level, "Construction");
		int num = 1;
		bool flag = false;
		this.levelElementTemplate.gameObject.SetActive(false);
		foreach (string text in allLevelNames)
		{
			LevelListElement levelElement = UnityEngine.Object.Instantiate(this.levelElementTemplate);
			LevelListElement component = levelElement.GetComponent<LevelListElement>();
			print("::::Next level" + MadLevelProfile.IsCompleted(text));
			// The first level is active when not yet completed; any later level is active only if
			// the level just before it was completed.
			if (num == 1 && !MadLevelProfile.IsCompleted(text))
			{
				component.isLevelNextActive(true);
			}
			else if (MadLevelProfile.IsCompleted(text))
			{
				component.IsLevelCompleted(true);
				flag = true;
			}
			else
			{
				if (flag)
				{
					component.isLevelNextActive(true);
				}
				else
				{
					component.isLevelLocked(true);
				}
				// After any level that is not completed, flag is cleared, so the levels after it
				// stay locked.
				flag = false;
			}
			for (int j = 1; j <= 3; j++)
			{
				component.DisplayStar(j, MadLevelProfile.GetLevelBoolean(text, "star_" + j));
			}
			if (num == 1)
			{
				string[] array = text.Split(new char[]
				{
					'_'
				});
				// The first level's button loads "<prefix>_StartHistory", where the prefix is the
				// level name up to its first underscore.
				component.button.levelName = string.Format("{0}_StartHistory", array[0]);
			}
			else
			{
				component.button.levelName = text;
			}
			component.SetNumber(num);
			levelElement.transform.SetParent(this.grid.gameObject.transform);
			// The scale is reset because reparenting into the canvas grid can change it.
			levelElement.transform.localScale = new Vector3(1f, 1f, 1f);
			levelElement.gameObject.SetActive(true);
			num++;
		}
	}
}
