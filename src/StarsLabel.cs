/*
 * Sets the label under a level icon to the acquired and available stars for that level, for
 * example Stars: 2/3.
 */
using UnityEngine;
using MadLevelManager;

/// Shows star for a given level.
public class StarsLabel : MonoBehaviour {

	void Start () {
		MadLevelIcon icon = MadTransform.FindParent<MadLevelIcon>(transform);
		MadText text = GetComponent<MadText>();

		int stars = StarsUtil.CountAvailableStars(icon.level.name);
		int acquired = StarsUtil.CountAcquiredStars(icon.level.name);
		text.text = "Stars: " + acquired + "/" + stars;
	}
}
