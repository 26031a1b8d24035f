/*
 * A ninja that appears with a vanish effect and walks with its loot animation for a random
 * f_MinShowTime to f_MaxShowTime seconds (3 to 5 by default). It then leaves another vanish effect
 * and destroys itself. Its score ignores health: AddScore adds i_LootValue through AddThiefScore,
 * and the floating text shows that value.
 */
using UnityEngine;

public class Thief : Ninja {

    float f_ShowTime;
    float t_ShowTime;

    public float f_MinShowTime = 3f;
    public float f_MaxShowTime = 5f;

    public int i_LootValue = 2500;

    public override void Start() {
        GameObject vanishEffect = (GameObject)Instantiate(g_vanishEffectSFX,
                        new Vector3(transform.position.x, transform.position.y, GlobalConfig.GC_Effects_PosZ), //Depth sorting
                        Quaternion.identity);

        base.Start();

        f_ShowTime = Random.Range(f_MinShowTime, f_MaxShowTime);
        t_ShowTime = 0;
    }

    public override void FixedUpdate() {
        base.FixedUpdate();

        t_ShowTime += Time.deltaTime;
        // The show timer keeps running during a hit sequence too, because base.FixedUpdate does
        // not stop it.
        if (t_ShowTime > f_ShowTime) {
            GameObject vanishEffect = (GameObject)Instantiate(g_vanishEffectSFX,
                        new Vector3(transform.position.x, transform.position.y, GlobalConfig.GC_Effects_PosZ), //Depth sorting
                        Quaternion.identity);

            Destroy(gameObject);
        }
    }

    public override void PlayWalkAnimation() {
        ac_controller.Play_LootWalk(true);
    }

    public override void AddScore(Ninja target) {
        ScoreText(target);
        ScoreController.Instance.AddThiefScore(i_LootValue);
    }

    public override void ScoreTextMessage(GameObject scoreText, Ninja target) {
        scoreText.GetComponent<FloatingText>().Assign(i_LootValue.ToString());
    }
}
