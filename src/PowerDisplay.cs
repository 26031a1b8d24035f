/*
 * Shows a power icon with a whole-second countdown, and destroys its object once the time falls
 * below zero. AddTime extends the countdown.
 */
using UnityEngine;

public class PowerDisplay : MonoBehaviour
{

    public tk2dSprite sprite;
    public tk2dTextMesh text;

    internal string hourGlass = "Hour Glass";
    internal string swordGlass = "Hour Glass Sword";
    internal string bomb = "Bomb Power Icon";


    int spriteId = 100;

    internal float time = 0;

    internal int SpriteId
    {
        get { return spriteId; }
        set { spriteId = value; }
    }

    public virtual void Assign(float time, int spriteIndex)
    {
        this.time = time;
        spriteId = spriteIndex;

        // Index 0 is the hourglass, 1 the bomb and 2 the sword hourglass; any other index leaves
        // the sprite unchanged but is still stored.
        switch (spriteIndex)
        {
            case 0:
                sprite.SetSprite(hourGlass);
                break;

            case 1:
                sprite.SetSprite(bomb);
                break;
            case 2:
                sprite.SetSprite(swordGlass);
                break;
        }
    }

    public virtual void Update()
    {
        time -= Time.deltaTime;

        // The cast truncates, so 2.7 seconds shows 2 and the final second shows 0.
        int seconds = (int)time;

        text.text = seconds.ToString();
        text.Commit();

        if (time < 0)
        {
            Destroy(gameObject);
        }
    }

    public virtual void AddTime(float time)
    {
        this.time += time;
    }
}
