/*
 * Darkens or lightens a group of gloom sprites as a linked door opens or closes. Start subscribes
 * to the door's open and close events. Opening lowers each sprite's alpha by delta right away, and
 * closing raises it by delta through CreateDelayCoroutine with 0.2.
 */
using UnityEngine;

public class BlackRoomLightManager : BaseBehaviour {

    public SpriteRenderer[] gloomSprites;
    public DoorOpeningClosing door;
    public float delta = 0.3f;

    void Start()
    {
        if(door != null)
        {
            door.OnDoorOpen += DoorOpen;
            door.OnDoorClose += DoorClose;
        }
    }
    void DoorOpen()
    {
        ChangeGLoomAlpha(-delta);
    }
    void DoorClose()
    {
        StartCoroutine(CreateDelayCoroutine(0.2f,
            delegate ()
            {
                ChangeGLoomAlpha(delta);
            }
            ));
    }
    void ChangeGLoomAlpha(float deltaVal)
    {
        foreach (var glowSprite in gloomSprites)
        {
            var color = glowSprite.color;
            // The change is relative, so the opens and closes must pair up: two opens in a row
            // with delta 0.3 take alpha from 1.0 to 0.4.
            color.a += deltaVal;
            glowSprite.color = color;
        };
        
    }
}
