using MadLevelManager;

/// <summary>
/// Counts a level's stars, kept as the level booleans "star_1" to "star_3". A name that is also a
/// group's name counts every Level of that group too.
/// </summary>
public static class StarsUtil
{
    public static int CountAvailableStars(string levelName)
    {
        return 3 + 3 * MadLevel.GetAllLevelNames(MadLevel.Type.Level, levelName).Length;
    }

    public static int CountAcquiredStars(string levelName)
    {
        int count = CountLevelStars(levelName);
        foreach (string level in MadLevel.GetAllLevelNames(MadLevel.Type.Level, levelName))
        {
            count += CountLevelStars(level);
        }
        return count;
    }

    static int CountLevelStars(string levelName)
    {
        int count = 0;
        for (int i = 1; i <= 3; i++)
        {
            if (MadLevelProfile.GetLevelBoolean(levelName, "star_" + i))
            {
                count++;
            }
        }
        return count;
    }
}
