/*
 * On the first button click, fires the bullet by pushing its rigidbody with a horizontal force of
 * 1000; later clicks only play a deny sound.
 */
using UnityEngine;

public class StarGun : MonoBehaviour {

    public MechanismButton button;
    public Rigidbody2D bullet;

    bool isFired;

	// Use this for initialization
	void Start () {
        button.OnClick += Fire;
	}

    void Fire()
    {
        if (isFired)
        {
            SoundsManager.instance.PlayDenySound(1f);
            return;
        }
        isFired = true;
        SoundsManager.instance.PlayPipeOutSound(0.7f);
        bullet.AddForce(new Vector2(1000, 0));
    }
}
