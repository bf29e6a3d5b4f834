/*
 * Builds the level grid for the Construction group. For each level name it clones the hidden
 * template and marks the clone completed, next-playable or locked from saved progress. It then
 * shows the clone's three stars, numbers it and parents it to the grid. It also sets the screen
 * sleep timeout from GameManager, which must already exist.
 */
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
		string[] allLevelNames = MadLevel.GetAllLevelNames(MadLevel.Type.Level, "Construction");
		int levelNumber = 1;
		bool previousCompleted = false;
		// The template is deactivated first, so each clone starts inactive and is activated only
		// after it is fully set up and parented.
		this.levelElementTemplate.gameObject.SetActive(false);
		foreach (string levelName in allLevelNames)
		{
			LevelListElement levelElement = UnityEngine.Object.Instantiate(this.levelElementTemplate);
			print("::::Next level" + MadLevelProfile.IsCompleted(levelName));
			// Example with progress done, done, not, not: levels 1 and 2 show as completed, level
			// 3 is next-playable because level 2 was completed, and level 4 is locked. An
			// uncompleted first level is always playable.
			if (levelNumber == 1 && !MadLevelProfile.IsCompleted(levelName))
			{
				levelElement.isLevelNextActive(true);
			}
			else if (MadLevelProfile.IsCompleted(levelName))
			{
				levelElement.IsLevelCompleted(true);
				previousCompleted = true;
			}
			else
			{
				if (previousCompleted)
				{
					levelElement.isLevelNextActive(true);
				}
				else
				{
					levelElement.isLevelLocked(true);
				}
				// After any level that is not completed, previousCompleted is cleared, so the levels
				// after it stay locked.
				previousCompleted = false;
			}
			for (int j = 1; j <= 3; j++)
			{
				// Reads the star_1 to star_3 booleans that LevelManager saves on completion.
				levelElement.DisplayStar(j, MadLevelProfile.GetLevelBoolean(levelName, "star_" + j));
			}
			if (levelNumber == 1)
			{
				// The first level opens an intro scene instead, so a name like A_1 loads
				// A_StartHistory.
				string[] nameParts = levelName.Split('_');
				levelElement.button.levelName = string.Format("{0}_StartHistory", nameParts[0]);
			}
			else
			{
				levelElement.button.levelName = levelName;
			}
			levelElement.SetNumber(levelNumber);
			levelElement.transform.SetParent(this.grid.gameObject.transform);
			// SetParent keeps world scale by default, which alters localScale under the canvas, so
			// localScale is reset to 1.
			levelElement.transform.localScale = new Vector3(1f, 1f, 1f);
			levelElement.gameObject.SetActive(true);
			levelNumber++;
		}
	}
}
