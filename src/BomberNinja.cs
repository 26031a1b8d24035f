/*
 * Drops a bomb at the ninja's position every dropTime seconds, parented under ninjaLayer, and
 * records each one so that any still existing bombs explode when the ninja vanishes.
 */
using UnityEngine;
using System.Collections.Generic;

public class BomberNinja : Ninja {

    

    private float dropProgress;
    public GameObject g_dropBomb;

    public float dropTime = 1.5f;

    private bool dropped;

    private List<GameObject> bombs = new List<GameObject>();


	public override void FixedUpdate () {
        base.FixedUpdate();
        // The accumulator is reset to zero rather than reduced, so any overshoot is dropped and at
        // most one bomb falls per step.
        dropProgress += Time.deltaTime;
        if (dropProgress > dropTime)
        {
            dropProgress = 0f;
            DropBomb();
        }
    }

    public override void Attack(GameObject g_target)
    {
        base.Attack(g_target);
    }

    private void DropBomb()
    {
        GameObject bomb = (GameObject)Instantiate(g_dropBomb, transform.position, Quaternion.identity);
        bomb.transform.parent = ninjaLayer.transform;
        bombs.Add(bomb);
    }

    internal override void Vanish()
    {
        // Bombs already destroyed are skipped; the list is cleared before the base Vanish runs.
        foreach(GameObject bomb in bombs) {
            if(bomb != null) {
                bomb.GetComponent<Bomb>().Explode();
            }
        }
        bombs.Clear();
        base.Vanish();
    }
}
