/*
 * Shows up to three collected stars. Slots for preset stars are lit at start, and each star-pickup
 * event lights one more slot and plays a blip whose pitch rises.
 */
using UnityEngine;

public class StarCounterManager : MonoBehaviour {
    public StarPanelItem[] starsPanel;
    public int starsCountValue = 0;

    public AudioSource blipSound;

    void Awake()
	{
	}

	void Start()
	{
        for (int i = 0; i < starsCountValue; i++)
        {
            starsPanel[i].isActive = true;
        }

		EventDispatcher<OnStarPickedUpEvent>.OnEvent += OnStarPickedUp;
	}

	void OnDestroy()
	{
		EventDispatcher<OnStarPickedUpEvent>.OnEvent -= OnStarPickedUp;
	}

	private void OnStarPickedUp(Event<OnStarPickedUpEvent> obj)
	{
        // Unity reports a destroyed object as null.
        if (this == null) return;
		if (starsCountValue < 3)
        {
            // The pitch grows by 0 on the first pickup, 0.33 on the second and 0.577 (0.66 -
            // 0.083) on the third, and these steps add up on the source.
            blipSound.pitch += starsCountValue*0.33f - (starsCountValue == 2 ? 0.083f : 0);
            blipSound.Play();
            starsCountValue ++;
            for (int i = 0; i < starsCountValue; i++)
            {
                starsPanel[i].Activate();
            }
        }
	}
}
