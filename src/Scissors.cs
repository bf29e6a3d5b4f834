/*
 * Plays a cut animation and sound when clicked and raises OnCut. It then ignores further clicks
 * until a one-second delayed callback clears isMove.
 */
using UnityEngine;
using UnityEngine.UI;

public class Scissors : BaseBehaviour {

    public Animator anim;
    public event cutEventHandler OnCut;

    public delegate void cutEventHandler();

    AudioSource sound;

    bool isMove;

	// Use this for initialization
	void Start () {
        anim = GetComponent<Animator>();
        sound = GetComponent<AudioSource>();
	}
	
	void OnMouseDown()
    {
        if (isMove)
            return;
        isMove = true;
        anim.Play("cut");
        sound.Play();
        if (OnCut != null)
            OnCut();
        StartCoroutine(CreateDelayCoroutine(1, () => {
            isMove = false;
        }));
    }

    void OnMouseUp()
    {
    }
}
