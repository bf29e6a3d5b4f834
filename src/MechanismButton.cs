/*
 * A clickable sprite that raises OnClick when pressed and that can be disabled. Start loads the
 * shared button sprite sheet, remembers the current sprite and looks up its disabled counterpart.
 * OnMouseDown ignores clicks after level completion or while time is paused, and plays a deny
 * sound when the button is disabled. Otherwise it plays a click sound unless IsDisableDefaultSound
 * is set, briefly shows the disabled sprite as a press effect, and raises OnClick.
 */
using UnityEngine;
using System;
using UnityEngine.EventSystems;

public class MechanismButton : BaseBehaviour
{

    public bool IsDisableDefaultSound;
    /// <summary>
    /// Static, so the sprite sheet is loaded once and shared by every button.
    /// </summary>
    private static Sprite[] buttonSprites;

    public event click OnClick;

    public delegate void click();

    SpriteRenderer spriteRenderer;
    Sprite activeSprite;
    Sprite disabledSprite;

    bool isDisabled;

    void Start()
    {
        LoadButtonSprites();
        spriteRenderer = GetComponent<SpriteRenderer>();
        activeSprite = spriteRenderer.sprite;
        disabledSprite = this.GetDisabledSprite(activeSprite);
        print(">>>>>Active sprite:" + disabledSprite);
    }

    public void Disable()
    {
        isDisabled = true;
        spriteRenderer.sprite = disabledSprite;
    }

    public void Undisable()
    {
        isDisabled = false;
        spriteRenderer.sprite = activeSprite;
    }

    void LoadButtonSprites()
    {
        if (buttonSprites == null || buttonSprites.Length == 0)
        {
            buttonSprites = Resources.LoadAll<Sprite>("Mechanisms/buttons");
        }
    }

    void OnMouseDown()
    {
        if (LevelManager.instance.isLevelCompleted || Time.timeScale == 0)
        {
            return;
        }
        print("Click m b");
        if (isDisabled)
        {
            SoundsManager.instance.PlayDenySound(1f);
            return;
        }
        if(!IsDisableDefaultSound)
            SoundsManager.instance.PlayClickSound();

        if (disabledSprite != null)
        {
            spriteRenderer.sprite = disabledSprite;
            // Restores the active sprite after 0.3 s unless Disable was called in the meantime,
            // for example by an OnClick handler.
            StartCoroutine(CreateDelayCoroutine(0.3f, () => {
                if (!isDisabled)
                    spriteRenderer.sprite = activeSprite;
            }));
        }

        if (OnClick != null)
            OnClick();
    }

    Sprite GetDisabledSprite(Sprite activeSprite)
    {
        if (buttonSprites.Length == 0)
        {
            return null;
        }
        string spriteName = activeSprite.name;
        string[] nameParts = spriteName.Split(new Char[] { '_' });
        if (nameParts.Length != 2)
        {
            return null;
        }
        // Sprite names are read as "prefix_N", and the disabled sprite is entry N+1 of the loaded
        // sheet, so "button_4" maps to index 5. Names without exactly one underscore, or an index
        // beyond the sheet, give null, and then a press does not swap the sprite.
        int disabledIndex = int.Parse(nameParts[1]) + 1;
        try
        {
            return buttonSprites[disabledIndex];
        }
        catch
        {
            return null;
        }
    }
}
