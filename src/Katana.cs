/*
 * A ninja whose slash effect is drawn after a delay. TakeHit arms the slash and resets the timer,
 * FixedUpdate advances it, and a quarter second later the effect is drawn at the target.
 */
using UnityEngine;
using Spine;

public class Katana : Ninja {
    private float progress;
    private bool slash;
    private float slashDelay = 0.25f;
	// Use this for initialization
    public override void Start()
    {
        base.Start();
        f_vanishDelay = 0.5f;
    }

    // Update is called once per frame
    public override void FixedUpdate()
    {

        base.FixedUpdate();

        // The timer only advances while a target exists, so an armed slash waits for one.
        if (slash && g_target != null)
        {
            // Unity gives the fixed step as deltaTime inside FixedUpdate. At 0.02 s, progress
            // first exceeds 0.25 on the 13th step, at 0.26.
            progress += Time.deltaTime;
            if (progress > slashDelay)
            {
                SlashEffect(g_target.transform.position, Slash.SlashDirection.Right);
                slash = false;
            }
        }
    }

    public override void Attack(GameObject g_target)
    {
        base.Attack(g_target);
    }

    public override void TakeHit()
    {
        if (!b_isEnemy)
        {
            // g_target must carry a Ninja component, or this throws.
            g_target.GetComponent<Ninja>().i_enemyHealth--;
        }
        i_oldLayer = gameObject.layer;
        gameObject.layer = 0;
        b_HitTookHit = true;
        slash = true;
        progress = 0;
    }

    public override void PlayAttackAnimation()
    {
        ac_controller.Play_DoubleAttack(false);
    }
}
