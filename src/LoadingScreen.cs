/*
 * Shows load progress on a slider, which is found among the children when none is assigned;
 * SetProgress writes the value directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingScreen : MonoBehaviour {
    public Slider progressSlider;

	void Start()
    {
        if (progressSlider == null)
        {
            progressSlider = GetComponentInChildren<Slider>();
        }
    }

    public void SetProgress(float val)
    {
        progressSlider.value = val;
    }
}
