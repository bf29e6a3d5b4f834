/*
 * A mouse release over this object raises movingObject by moveTo units while a sound plays, and
 * broadcasts a click event for it. Clicks are ignored while a move is running, once the level is
 * completed, and while the time scale is zero.
 */
using UnityEngine;
using System.Collections;

public class ButtonMoveUp : MonoBehaviour {
    
	public GameObject movingObject;
    public bool isMoving = false;
    public bool isClicked = false;
    public AudioSource movingSound;
    public float moveTo = 2f;

    // Use this for initialization
	void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {

        if (isMoving) { 
        }
    }

    void OnMouseUp()
    {
        print("UP");
        if (isMoving || LevelManager.instance.isLevelCompleted || Time.timeScale == 0)
            return;

        isClicked = true;
        StartCoroutine(MoveObject());

        new OnPointerClickEvent
        {
            targetGameObject = gameObject,
        }.Broadcast();
    }

    private IEnumerator MoveObject()
    {
        isMoving = true;
        movingSound.Play();

        // The goal is fixed once from the start height: start y 1 with moveTo 2 gives 3. Movement
        // stops on the first step that reaches it, so the last step can go a little past.
        var endPointPos = movingObject.transform.position.y + moveTo;
        while (movingObject.transform.position.y < endPointPos)
        {
            movingObject.transform.Translate(Vector3.up * Time.deltaTime);
            yield return new WaitForFixedUpdate();
        }
        isMoving = false;
        movingSound.Stop();
    }
}
