/*
 * Forwards a level icon to GameManager, which loads that level with a click sound.
 */
using UnityEngine;

public class LevelsLoaderProxy : MonoBehaviour {
    public void LoadLevelAndClickSoundProxy(MadLevelManager.MadLevelIcon icon)
    {
        GameManager.instance.LoadLevelAndClickSound(icon);
    }
}
