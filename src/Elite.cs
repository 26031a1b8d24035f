/*
 * Its teleport attack searches around the target for an enemy ninja, slashes and hits it, then
 * spawns another Elite above that enemy with one fewer remaining instance. Each spawned elite
 * takes a hit, inherits the same target and faces the struck enemy, and the strike adds score.
 * Only the first enemy found is struck per call.
 */
using UnityEngine;

public class Elite : Ninja {

    private GameObject g_eliteNinja;
    public float f_teleportRadius = 5f;

    /// <summary>
    /// Remaining chain count: an elite with 3 spawns one set to 2, and one with 0 does nothing in
    /// TeleportAttack.
    /// </summary>
    private int i_instance = 3;

    private float spawnOffset = 75f;

    public override void Start() {
        // The prefab is fetched before base.Start runs.
        g_eliteNinja = PrefabManager.Instance.elitePrefab;
        base.Start();
    }

    public override void FixedUpdate() {
        base.FixedUpdate();
    }

    public override void TeleportAttack()
    {
        if (i_instance > 0 && g_target)
        {
            Debug.Log(g_target);
         
            // The target itself is excluded below, and the loop stops at the first enemy ninja in
            // the sphere.
            Collider[] colliders = Physics.OverlapSphere(g_target.transform.position, f_teleportRadius);
            for (int i = 0; i < colliders.Length; i++)
            {
                if (colliders[i] != null && colliders[i].gameObject != g_target)
                {
                    Ninja ninja = colliders[i].gameObject.GetComponent<Ninja>();
                    if (ninja && ninja.b_isEnemy)
                    {
                        //We have finally found the target, for better or for worse. 
                        SlashEffect(ninja.transform.position, Slash.SlashDirection.Left);
                        ninja.TakeHit();

                        GameObject elite = (GameObject)Instantiate(g_eliteNinja, ninja.gameObject.transform.position, Quaternion.identity);
                        //Spawned attacker
                        elite.transform.parent = ninja.transform;
                        // The offset is applied in the struck enemy's local space, since the elite
                        // was just parented to it.
                        elite.transform.localPosition += new Vector3(0f, spawnOffset, 0f);

                        Elite eliteComponent = elite.GetComponent<Elite>();
                        eliteComponent.SetInstance(i_instance - 1);
                        eliteComponent.TakeHit();
                        eliteComponent.g_target = g_target;

                        eliteComponent.LookAt(ninja.gameObject);

                        AddScore(ninja);
                        break;
                    }

                }
            }
        }
    }

    private void SetInstance(int _i)
    {
        i_instance = _i;
    }
}
