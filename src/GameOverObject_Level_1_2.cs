/*
 * Sends DesperateSituation to the level manager when an object tagged car_body_front enters this
 * trigger while the lift detector does not detect the player.
 */
using UnityEngine;

public class GameOverObject_Level_1_2 : MonoBehaviour {

    public LevelManager levelManager;
    private bool isBumped = false;
    public ButtonMoveUp liftMoveUpButton;
    public PlayerUpOnDetector playerInLiftDetector;

    void OnTriggerEnter2D(Collider2D otherObj)
    {
        if (!otherObj.CompareTag("car_body_front"))
            return;

        print("game over");
        if (!playerInLiftDetector.Detected)
        {
            levelManager.SendMessage("DesperateSituation");
        }
    }
}
