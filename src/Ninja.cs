/*
 * Drives a ninja on the play field: each physics step it moves along its local up axis, and
 * collisions start a hit sequence that plays the attack animation and then either kills the ninja
 * or turns it back toward originalTarget. TakeHit opens that sequence by setting b_HitTookHit and
 * moving the object to layer 0, and FixedUpdate closes it once the clip is complete and
 * f_vanishDelay has passed. Player ninjas move at full speed and strike enemies through Attack,
 * while enemies move only once SpecialEffectsManager reports b_doneSlashTimewarp, at half speed
 * while timewarp time remains. Subclasses override the animation, scoring and attack hooks.
 */
using UnityEngine;

public class Ninja : MonoBehaviour {

    /// <summary>
    /// Sprites face local up, so angles measured from the x axis are turned back by 90 degrees: a
    /// direction of (1, 0) gives -90, which turns up toward +x.
    /// </summary>
    internal const float F_ANGLE_CORRECTION = 90;

    //Attributes
    public bool b_invulnerable;
    public GameObject g_vanishEffect;
    public GameObject g_vanishEffectSFX;
	public GameObject g_Bomb;
	public float f_speed;
    public LayerMask lm_gameBoundsMask;
    public LayerMask lm_templeMask;

    public bool b_isEnemy;
	internal int i_maxHealth;
    public int i_enemyHealth = 1;
    internal Vector2 v_direction;
    /// <summary>
    /// True from TakeHit until FixedUpdate ends the hit sequence; while it is set the ninja does
    /// not move and OnCollisionEnter does not call Attack.
    /// </summary>
    internal bool b_HitTookHit = false;
    internal GameObject g_target;
    internal Vector2 originalTarget;

    protected float f_vanishDelay = 0.3f;
    
    //Assets
    internal AnimationController ac_controller;

    public virtual void Start() {
        //Set the position to GC_Ninja_PosZ
        transform.position = new Vector3(transform.position.x, transform.position.y, GlobalConfig.GC_Ninja_PosZ);
        //Get a reference to the AnimationController in child
        ac_controller = gameObject.transform.GetComponentInChildren<AnimationController>();
        PlayWalkAnimation();
        ninjaLayer = GameObject.FindGameObjectWithTag("NinjaLayer");
    }

    internal int i_oldLayer = 0;
    private float f_delayProgress = 0;
    private bool deathState = false;
    internal GameObject ninjaLayer;

    /// <summary>
    /// Time.deltaTime read inside FixedUpdate is the fixed step length.
    /// </summary>
    public virtual void FixedUpdate() {
        if (!b_HitTookHit) {
            if (!b_isEnemy) {
                transform.Translate(Vector3.up * f_speed * Time.deltaTime);
            }
            else {
                float deltaTime = 0;
                if (SpecialEffectsManager.Instance.b_doneSlashTimewarp) {
                    deltaTime = Time.deltaTime;
                    if (SpecialEffectsManager.Instance._f_timewarpTime > 0)
                        deltaTime = deltaTime / 2;
                }
                else {
                    deltaTime = 0;
                }
                transform.Translate(Vector3.up * f_speed * deltaTime);
            }
        }
        else {
            PlayAttackAnimation();

            f_delayProgress += Time.deltaTime;
            // Both conditions must hold: the attack clip has finished, and at least f_vanishDelay
            // seconds have passed since the hit began.
            if (ac_controller.animation.state.IsComplete() && f_delayProgress > f_vanishDelay) {
                f_delayProgress = 0;

                // A player ninja dies after any hit sequence; an enemy dies only when its health
                // has reached zero, and deathState stops DeathPrep from running a second time.
                if (((b_isEnemy && i_enemyHealth <= 0) || !b_isEnemy) && !deathState) {
                    DeathPrep();
                }
                else {
                    ReturnToTarget();
                    b_HitTookHit = false;
                    gameObject.layer = i_oldLayer;
                    PlayWalkAnimation();
                }
            }
        }
    }

    /// <summary>
    /// Does nothing once this ninja has hit a temple, or when it touches the object already stored
    /// as g_target, so touching the same ninja again starts nothing new.
    /// </summary>
    void OnCollisionEnter(Collision collision) {
        if (!hitTemple) {
            if (collision.gameObject != g_target) {
                //Hacky
                if (collision.gameObject.GetComponent<Ninja>()) {
                    g_target = collision.gameObject;
                }

                //on Trigger with Bounds
                int cLayer = (int)Mathf.Pow(2, collision.collider.gameObject.layer);

                if ((cLayer & lm_gameBoundsMask.value) != 0) {
                    Destroy(gameObject);
                }
                else if (b_isEnemy && (cLayer & lm_templeMask.value) != 0 && collision.gameObject.GetComponent<BuildingHealth>().CanTakeHit()) {
                    BuildingHealth bh = collision.gameObject.GetComponent<BuildingHealth>();
                    if (bh != null) {
                        hitTemple = true;
                        bh.TakeHit();
                        i_enemyHealth = 1;
                        Play_Slash();
                        TakeHit();

                        LookAt(bh.gameObject);
                    }
                }


                if (!b_HitTookHit) {
                    //Attack the ninja by default
                    Attack(collision.gameObject);
                }
            }
        }
    }
    bool hitTemple = false;

    void OnCollisionExit(Collision c) {
    }

    /// <summary>
    /// Mathf.Atan of y/x only covers -90 to 90 degrees, so 180 is added for leftward directions:
    /// (0, 1) gives 0 and (-1, 0) gives 90. A zero vector divides 0 by 0, which gives NaN and
    /// leaves the rotation unchanged.
    /// </summary>
    public virtual void SetDirection(Vector2 _dir) {
        v_direction = _dir;
        float angle = Mathf.Atan(  v_direction.y/v_direction.x  )*180/Mathf.PI - F_ANGLE_CORRECTION;

        if(v_direction.x < 0)
            angle += 180;

        if(!float.IsNaN(angle))
            transform.rotation = Quaternion.Euler(0, 0, angle);
    }

    /// <summary>
    /// Uses the same angle as SetDirection, but turns only a quarter of the remaining way per call
    /// and leaves v_direction as it was.
    /// </summary>
    internal void LerpToDirection(Vector2 _dir) {
        float angle = Mathf.Atan(  _dir.y/_dir.x  )*180/Mathf.PI - F_ANGLE_CORRECTION;
        if (_dir.x < 0)
            angle += 180;

        if(!float.IsNaN(angle))
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0, 0, angle), 0.25f);
    }

    public void FlickedSetDirection(Vector2 _dir) {
        Vector2 view = Camera.main.GetComponent<tk2dCamera>().ScaledResolution;
        Vector2 resolution = Camera.main.GetComponent<tk2dCamera>().TargetResolution;

        Vector2 wrRatio = new Vector2(view.x / resolution.x, view.y / resolution.y);

        transform.position = new Vector3(transform.position.x * wrRatio.x, transform.position.y * wrRatio.y, GlobalConfig.GC_Ninja_PosZ);
        SetDirection(_dir);
    }

    internal void InitEnemyNinja(Vector2 _dir, int _health) {
        SetDirection(_dir);
        b_isEnemy = true;
        i_enemyHealth = _health;
        i_maxHealth = i_enemyHealth;
    }

    /// <summary>
    /// _speed is a fraction added to the prefab speed: with _speed 0.5, an f_speed of 4 becomes 6.
    /// </summary>
    internal void InitEnemyNinja(Vector2 _dir, int _health, float _speed, Vector2 originalTarget) { 
        InitEnemyNinja(_dir, _health);
        f_speed = f_speed * (1 + _speed);
        this.originalTarget = originalTarget;
    }

    /// <summary>
    /// Saves the current layer so FixedUpdate can restore it if the ninja survives; enemies also
    /// lose one health here.
    /// </summary>
    public virtual void TakeHit() {
        if (b_isEnemy)
            i_enemyHealth--;
        i_oldLayer = gameObject.layer;
        gameObject.layer = 0;
        b_HitTookHit = true;
    }

    public virtual void StraightDamage(int flatDamage) {
        if (!deathState) {
            i_enemyHealth -= flatDamage;
            // && binds tighter than ||, so a player ninja dies on any call, and an enemy dies only
            // once its health is at or below zero.
            if (i_enemyHealth <= 0 && b_isEnemy || !b_isEnemy) {
                AddScore(this);
                SFXController.Instance.Play_Smoke();
                DeathPrep();
            }
        }
    }

    /// <summary>
    /// Acts only for player ninjas, and only against enemy ninjas not already in a hit sequence. A
    /// vulnerable ninja takes a hit as well and the pair turn to face each other; an invulnerable
    /// one instead sets the enemy's health to 1, so the enemy's TakeHit brings it to 0 and it is
    /// scored.
    /// </summary>
    public virtual void Attack(GameObject g_target) {

        //Check if the ninja is an enemy
        if (!b_isEnemy) {
            Ninja enemyNinja = g_target.gameObject.GetComponent<Ninja>();

            //Check if the target is a ninja
            if (enemyNinja != null && enemyNinja.b_isEnemy && !enemyNinja.b_HitTookHit) {
                if (!b_invulnerable) {
                    TakeHit();
                    LookAt(g_target);
                    enemyNinja.LookAt(gameObject);
                }
                else {
                    enemyNinja.i_enemyHealth = 1;
                }

                enemyNinja.TakeHit();
                if (enemyNinja.i_enemyHealth <= 0) {
                    enemyNinja.AddScore(enemyNinja);
                }

                //Print the slash to the canvas
                SlashEffect(g_target.transform.position, Slash.SlashDirection.Left);

                //Play the sound
                Play_HitSound();
            }
        }
    }

    /// <summary>
    /// Required as to not run the death sequence twice
    /// </summary>
    void DeathPrep() {
        deathState = true;

        if (!b_isEnemy && SpecialEffectsManager.Instance._f_explosiveNinjazTime > 0) {
            GameObject bomb = (GameObject)Instantiate(g_Bomb, new Vector3(transform.position.x, transform.position.y, GlobalConfig.GC_Ninja_PosZ), Quaternion.identity);
            bomb.transform.parent = ninjaLayer.transform;
        }
        GameObject target = null;
        // Enemies killed in a fight get g_vanishEffect; player ninjas, and enemies that hit a
        // temple, get g_vanishEffectSFX.
        if (!hitTemple && b_isEnemy) {
            target = g_vanishEffect;
        }
        else {
            target = g_vanishEffectSFX;
        }
        GameObject vanishEffect = (GameObject)Instantiate(target,
            new Vector3(transform.position.x, transform.position.y, GlobalConfig.GC_Effects_PosZ), //Depth sorting
            Quaternion.Euler(new Vector3(0, 0, Random.Range(0, 360)))); //Random Effect rotation
        // The effect is a child of this ninja; Vanish later moves children matching
        // g_vanishEffect's name out to ninjaLayer before destroying the ninja.
        vanishEffect.transform.parent = transform;
    }
      
	public virtual void AddScore(Ninja target) {
        if (target.i_enemyHealth <= 0 && target.b_isEnemy) {
			ScoreText (target);
			ScoreController.Instance.AddScore(target.i_maxHealth);
        }
    }

    /// <summary>
    /// Instantiated copies take their prefab's name with (Clone) appended, so the name test finds
    /// vanish effects, and these move to ninjaLayer to outlive this object. Weapon children are
    /// destroyed, and TeleportAttack runs before the Destroy.
    /// </summary>
    internal virtual void Vanish() {
        for (int i = 0; i < transform.childCount; i++) {
            GameObject child = transform.GetChild(i).gameObject;
            if (child.name.Contains(g_vanishEffect.name)) {
                child.transform.parent = ninjaLayer.transform;
            }
            Weapon w = child.GetComponent<Weapon>();
            if (w != null) {
                Destroy(w.gameObject);
            }
        }
        TeleportAttack();
        Destroy(gameObject);
    }

    public virtual void TeleportAttack() {

    }

    public virtual void PlayWalkAnimation() {
        ac_controller.Play_Walk(true);
    }

    public virtual void PlayAttackAnimation() {
        ac_controller.Play_Attack(false);
    }

	public void ScoreText(Ninja target) {
		GameObject text = (GameObject) Instantiate(PrefabManager.Instance.ninjaScoreText, 
		                                           new Vector3(target.transform.position.x,
		                                                       target.transform.position.y,
					                                           GlobalConfig.GC_Effects_PosZ - 0.1f),
		                                           Quaternion.identity);
		ScoreTextMessage(text, target);
    }

	public virtual void ScoreTextMessage(GameObject scoreText, Ninja target) {
		scoreText.GetComponent<FloatingText>().Assign(ScoreController.Instance.CalculateScore(target.i_maxHealth).ToString());
	}

    public virtual void SlashEffect(Vector3 pos, Slash.SlashDirection direction) {
        if (slashEffect != null) {
            Vector3 slashPosition = new Vector3(pos.x, pos.y, GlobalConfig.GC_Effects_PosZ);
            GameObject slash = (GameObject)Instantiate(slashEffect, slashPosition, transform.rotation);
            slash.transform.parent = ninjaLayer.transform;
            // Integer Random.Range excludes its upper bound, so the slash gains a random tilt of
            // -15 to 15 degrees.
            slash.transform.eulerAngles += Quaternion.Euler(new Vector3(0, 0, Random.Range(-15, 16))).eulerAngles;

            slash.GetComponent<Slash>().slashDirection = direction;
        }
    }

    public GameObject slashEffect;

    protected void LookAt(GameObject lookTarget) {
        if (lookTarget != null) {
            // Forward points from the target to this ninja; zeroing x and y keeps only the z part
            // of the rotation, and a Slerp factor of 1 applies it at once.
            Quaternion newRotation = Quaternion.LookRotation(transform.position - lookTarget.transform.position, Vector3.forward);
            newRotation.x = 0;
            newRotation.y = 0;
            transform.rotation = Quaternion.Slerp(transform.rotation, newRotation, 1);
        }
    }

    protected virtual void Play_HitSound() {
        SFXController.Instance.Play_SlashHit();
    }

    void Play_Slash() {
        int rand = Random.Range(0, 3);
        switch (rand) {
            case 0:
                SFXController.Instance.Play_Slash01();
                break;
            case 1:
                SFXController.Instance.Play_Slash02();
                break;
            case 2:
                SFXController.Instance.Play_Slash03();
                break;
        }
    }

    public void ReturnToTarget() {
        // The vector is not normalized, since SetDirection uses only its angle.
        Vector2 v_toTarget = originalTarget - new Vector2(transform.position.x, transform.position.y);
        SetDirection(v_toTarget);
    }
}
