/*
 * Runs the enemy wave cycle for a level. Update alternates between two phases. In the wave phase,
 * counted down by f_waveTimeCooldown, Spawn launches ninjas at random intervals toward random
 * damageable buildings. In the rest phase, counted down by f_waitTimeCooldown, a WaveIndicator is
 * shown. When both reach zero, SetDifficulty tightens spawn timing, speed and enemy health, and
 * ResetTimers starts the next wave. A separate timer spawns thieves in every phase. All countdowns
 * advance by _t, which is zero until SpecialEffectsManager reports b_doneSlashTimewarp, so every
 * timer freezes during that effect.
 */
using UnityEngine;

public class SpawnManager : MonoBehaviour 
{
    public GameObject ninjaParent;
    public GameObject[] g_ninjaPrefabs;
    /// <summary>
    /// Copied from Wrapper.Instance.CurrentLevel in Start and used as the index into g_ninjaPrefabs
    /// for wave enemies.
    /// </summary>
    private int seasonIndex;
    public Vector2 v_spawnOffset;
    private Transform[] spawnPoints;
    /// <summary>
    /// Base spawn interval, copied into f_spawnTimeCooldown by every ResetTimers; SetDifficulty
    /// resets it or shrinks it.
    /// </summary>
    public float f_spawnTimer = 0.0f;
    public float f_spawnTimeCooldown = 0.0f;
    /// <summary>
    /// Starts at 0 in Start, so play opens with a rest phase before the first wave.
    /// </summary>
    internal float f_waveTimeCooldown;
    internal float f_waitTimeCooldown;
    private int i_wavesBeforeTimeDecreaseCooldown;
    private int i_wavesBeforeSpeedIncreaseCooldown;
    /// <summary>
    /// Starts at zero and grows by f_speedModifierIncrease every i_wavesBeforeSpeedIncrease
    /// difficulty steps; it is passed to each spawned ninja.
    /// </summary>
    private float f_speedModifier;
    private int i_wavesBeforeDifficultyIncrease;
    private int waveCount;
 
    public float f_fastestSpawnTime = 0.4f;
    public float f_slowestSpawnTime = 2.0f;
    public float minimumSlowest = 1.0f;
    public float minimumFastest = 0.2f;
    public float f_waveTime = 30.0f;
    public float f_waitTime = 7.0f;
    public float f_spawnSpeedDecrease = 0.4f;
    public float f_speedModifierIncrease = 0.5f;

    public int i_wavesBeforeTimeDecrease = 2;
    public int i_wavesBeforeSpeedIncrease = 2;
    /// <summary>
    /// Health range rolled for each wave ninja. Random.Range on ints excludes its upper bound,
    /// which is why Spawn adds 1.
    /// </summary>
    private int i_minEnemyHealth = 1;
    private int i_maxEnemyHealth = 1;
    public int i_wavesBeforeDifficultyIncreaseCount = 2;
    /// <summary>
    /// Minimum (x) and maximum (y) seconds between thief spawn attempts.
    /// </summary>
    public Vector2 v_thiefSpawnTime = new Vector2(20f, 75f);
  
    
    public WaveIndicator fadePrefab;   
    internal GameObject waveTextObject;
    public GameObject fadeParentObject;

    private GameObject g_MainHall;
    private GameObject g_TrainingHall;
    private GameObject g_Pagoda;
    private BuildingHealth[] bh_buildingsHealth;
    /// <summary>
    /// Frame step used by all countdowns; zero while the slash timewarp is running.
    /// </summary>
    private float _t;

    /// <summary>
    /// Half-size of the rectangle around this object whose corners thieves start from.
    /// </summary>
    public int i_xExtent;
    public int i_yExtent;
    internal float f_thiefSpawnTimer;
    private GameObject g_thief;

    private static SpawnManager instance;

    public static SpawnManager Instance
    {
        get 
        {
            return instance;
        }
    }

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        this.g_MainHall = GameObject.FindGameObjectWithTag("MainHall");
        this.g_TrainingHall = GameObject.FindGameObjectWithTag("TrainingHall");
        this.g_Pagoda = GameObject.FindGameObjectWithTag("Pagoda");
        // Each of the three tagged buildings must exist and carry a BuildingHealth in its
        // children, because Spawn and SpawnThief use all three entries, indices 0 to 2.
        this.bh_buildingsHealth = new BuildingHealth[3];
        this.bh_buildingsHealth[0] = this.g_MainHall.GetComponentInChildren<BuildingHealth>();
        this.bh_buildingsHealth[1] = this.g_TrainingHall.GetComponentInChildren<BuildingHealth>();
        this.bh_buildingsHealth[2] = this.g_Pagoda.GetComponentInChildren<BuildingHealth>();

        this.f_spawnTimer = this.f_slowestSpawnTime;
        this.i_wavesBeforeTimeDecreaseCooldown = this.i_wavesBeforeTimeDecrease;
        this.i_wavesBeforeSpeedIncreaseCooldown = this.i_wavesBeforeSpeedIncrease;
        this.f_waveTimeCooldown = 0;
        // The first interval equals f_slowestSpawnTime, since f_spawnTimer was just set to it.
        this.f_spawnTimeCooldown = this.f_spawnTimer;
        this.f_waitTimeCooldown = this.f_waitTime;
        this.seasonIndex = Wrapper.Instance.CurrentLevel;

        // The first thief appears after a random time
        this.f_thiefSpawnTimer = Random.Range(v_thiefSpawnTime.x, v_thiefSpawnTime.y);
    }

	// Update is called once per frame
	private void Update () 
    {
        this._t = SpecialEffectsManager.Instance.b_doneSlashTimewarp ? Time.deltaTime : 0.0f;
        // Phase order: wave while f_waveTimeCooldown > 0, otherwise rest while f_waitTimeCooldown
        // > 0, otherwise a single transition frame that starts the next wave.
        if( this.f_waveTimeCooldown > 0 ) 
        {
            Spawn();
            this.f_waveTimeCooldown -= this._t;
        } else if ( this.f_waitTimeCooldown > 0 )
        {
            this.f_waitTimeCooldown -= this._t;
            // The indicator is created once per rest phase, on its first frame, and is given the
            // remaining wait time. waveCount rises here, so the first rest shows wave 1.
            if( waveTextObject == null) {
                waveCount++;
                GameObject go = (GameObject)Instantiate(fadePrefab.gameObject, new Vector3(270,625,1),Quaternion.identity);
                waveTextObject = go;
                waveTextObject.GetComponent<WaveIndicator>().InIt(this.f_waitTimeCooldown, waveCount);
                waveTextObject.transform.parent = fadeParentObject.transform;
            }
        } else 
        {
            // This branch runs for one frame only, because ResetTimers makes both countdowns
            // positive again; the rest phase's indicator is destroyed here.
            SetDifficulty();
            ResetTimers();
            Destroy(waveTextObject);

        }
        // The thief timer runs in every phase, independent of the waves.
        SpawnThief();
	}

    // Resetting the timers after the resting phase
    private void ResetTimers() 
    {
        f_spawnTimeCooldown = f_spawnTimer;
        f_waveTimeCooldown = f_waveTime;
        f_waitTimeCooldown = f_waitTime;
    }

    // Raises the level difficulty after each wave
    private void SetDifficulty() 
    {
        // Every i_wavesBeforeTimeDecrease calls, both interval bounds drop by
        // f_spawnSpeedDecrease, clamped at minimumSlowest and minimumFastest. With defaults 2.0
        // and 0.4 they become 1.6 and 0.2 (clamped), then 1.2 and 0.2, then 1.0 and 0.2.
        i_wavesBeforeTimeDecreaseCooldown--;
        if(i_wavesBeforeTimeDecreaseCooldown <= 0) 
        {
            f_slowestSpawnTime -= f_spawnSpeedDecrease;
            if(f_slowestSpawnTime <= minimumSlowest) 
            {
                f_slowestSpawnTime = minimumSlowest;
            }
            f_fastestSpawnTime -= f_spawnSpeedDecrease;
            if(f_fastestSpawnTime <= minimumFastest) 
            {
                f_fastestSpawnTime = minimumFastest;
            }
            i_wavesBeforeTimeDecreaseCooldown = i_wavesBeforeTimeDecrease;
        }

        i_wavesBeforeSpeedIncreaseCooldown--;
        if(i_wavesBeforeSpeedIncreaseCooldown <= 0) 
        {
            f_speedModifier += f_speedModifierIncrease;
            i_wavesBeforeSpeedIncreaseCooldown = i_wavesBeforeSpeedIncrease;
        }

        // Every i_wavesBeforeDifficultyIncreaseCount calls, the health pair (min, max) steps 1-1,
        // 1-2, 1-3, 2-2, 2-3, 3-3. While it moves, f_spawnTimer is reset to the current
        // f_slowestSpawnTime.
        i_wavesBeforeDifficultyIncrease++;
        if(i_wavesBeforeDifficultyIncrease >= i_wavesBeforeDifficultyIncreaseCount)
        {
            i_wavesBeforeDifficultyIncrease = 0;
            switch(i_minEnemyHealth) 
            {
                case 1:
                    switch(i_maxEnemyHealth) 
                    {
                        case 3:
                            i_minEnemyHealth = 2;
                            i_maxEnemyHealth = 2;
                        break;
                        default:
                            i_maxEnemyHealth++;
                        break;
                    }
                    f_spawnTimer = f_slowestSpawnTime;
                break;
                case 2:
                    switch(i_maxEnemyHealth) 
                    {
                        case 3:
                            i_minEnemyHealth = 3;
                            i_maxEnemyHealth = 3;
                        break;
                        default:
                            i_maxEnemyHealth++;
                        break;
                    }
                    f_spawnTimer = f_slowestSpawnTime;
                break;
                case 3:
                    // Once health is fixed at 3, each step instead shortens the base interval by
                    // 0.01, never below 0.3.
                    f_spawnTimer -= 0.01f;
                    if(f_spawnTimer < 0.3f) 
                    {
                        f_spawnTimer = 0.3f;
                    }
                break;
            }
        }
    }

    // Spawns a ninja inside the maximum spawn range
    private void Spawn() 
    {
        // A ninja spawns only once the cooldown has gone below zero; the decrement at the end
        // still runs on every call.
        if (f_spawnTimeCooldown < 0)
        {
            // Gets the set spawn range in a wide circle
            float randomAngle = Random.Range(0f, 1f) * Mathf.PI * 2f;
            // The offset lies on an ellipse around this object, with radii v_spawnOffset.x and
            // v_spawnOffset.y.
            Vector2 spawnOffset = new Vector2(Mathf.Cos(randomAngle) * v_spawnOffset.x,
                                              Mathf.Sin(randomAngle) * v_spawnOffset.y);
            GameObject target = null;
            
            if(Wrapper.Instance.CurrentGameMode == (int)GameMode.LastStand)
            {
                // In LastStand mode the offset is folded to non-negative y, so enemies start only
                // on that half of the ellipse.
                spawnOffset.y = Mathf.Abs(spawnOffset.y);
            }

            // If no building can take a hit, target stays null and nothing spawns, but the
            // cooldown is still rerolled below.
            bool canTakeHit = false;
            for(int i = 0; i < 3; i++)
            {
                if(bh_buildingsHealth[i].CanTakeHit()) 
                {
                    canTakeHit = true;
                }
            }
            
            // Get the unique random building target from the list
            int randomTarget = 0;
            // Redraws a random index until it lands on a building that can take a hit; the loop is
            // entered only when at least one can.
            while(canTakeHit && target == null)
            {
                randomTarget = Random.Range(0,3);
                if(bh_buildingsHealth[randomTarget].CanTakeHit()) 
                {
                    target = bh_buildingsHealth[randomTarget].gameObject;
                }
            }
            
            if(target != null) 
            {
                // Gets a random position within the buildings possible damagable zone
                float t_randomX = Random.Range(bh_buildingsHealth[randomTarget].colliderX.x,
                                               bh_buildingsHealth[randomTarget].colliderX.y);
                // The destination is a random point inside the building's colliderX and colliderY
                // ranges, offset from the building's position.
                float t_randomY = Random.Range(bh_buildingsHealth[randomTarget].colliderY.x,
                                               bh_buildingsHealth[randomTarget].colliderY.y);
                Vector2 t_destination = new Vector2(target.transform.position.x + t_randomX,
                                                    target.transform.position.y + t_randomY);
              
                // Gets the direction from the spawn circle to the target
                Vector2 t_spawnPosition = new Vector2(transform.position.x + spawnOffset.x, transform.position.y + spawnOffset.y);
                // Unit vector from the spawn point to the destination, handed to the ninja as its
                // travel direction.
                Vector2 t_direction = t_destination - t_spawnPosition;
                t_direction.Normalize();
                
                // Spawns the ninja and sets the direction and speed value
                GameObject ninjaObj = (GameObject)Instantiate(g_ninjaPrefabs[this.seasonIndex], transform.position + new Vector3(spawnOffset.x, spawnOffset.y, 0), Quaternion.identity);
                Ninja t_ninjaS = ninjaObj.GetComponent<Ninja>();
                // Health is rolled from min to max inclusive; for example, 1-3 gives 1, 2 or 3.
                t_ninjaS.InitEnemyNinja(t_direction, Random.Range(i_minEnemyHealth, i_maxEnemyHealth + 1), f_speedModifier, t_destination);
                t_ninjaS.transform.parent = ninjaParent.transform;
            }
            // Set the new spawn cooldown to its spawntime
            f_spawnTimeCooldown = Random.Range(f_fastestSpawnTime > 0.2f ? f_fastestSpawnTime : 0.2f, 
                                               f_slowestSpawnTime > 1f ? f_slowestSpawnTime : 1f);
        }
        // Decrease spawn cooldown
        f_spawnTimeCooldown -= _t;
    }

    /* 
        The red bandit is spawned by the ground and has the only aim to steal something from the players home.
        Therefore he spawns at the edge of the current camera view and has a random pattern in which he walks.
    */
    private void SpawnThief()
    {
        if(f_thiefSpawnTimer < 0) 
        {
            // A thief spawns only if some building can still take a hit; the timer is rerolled
            // either way.
            bool canTakeHit = false;
            for(int i = 0; i < 3; i++)
            {
                if(bh_buildingsHealth[i].CanTakeHit()) 
                {
                    canTakeHit = true;
                    break;
                }
            }

            if(canTakeHit)
            {
                // Gets the random x and y start position outside the box collider
                Vector3 square_coords = Vector3.zero;
                Vector2 direction = Vector2.zero;
                int randomRange = 4011211;
                // Each fresh draw's parity picks a sign, so the start is one corner (±i_xExtent,
                // ±i_yExtent) relative to this object.
                int random = Random.Range(0, randomRange);
                square_coords.x = (random % 2 == 0) ? i_xExtent : -i_xExtent;
                random = Random.Range(0, randomRange);
                square_coords.y = (random % 2 == 0) ? i_yExtent : -i_yExtent;

                random = Random.Range(0, randomRange);
                // The thief walks along one axis only, pointing back across the rectangle; for
                // example, a corner with negative x gets direction (1, 0).
                if(random % 2 == 0) 
                {
                    direction.x = (square_coords.x < 0) ? 1 : -1;
                } else 
                {
                    direction.y = (square_coords.y < 0) ? 1 : -1;
                }

                // Thieves always use g_ninjaPrefabs[4], whatever the season.
                GameObject ninjaObj = (GameObject)Instantiate(g_ninjaPrefabs[4], transform.position + square_coords, Quaternion.identity);
                Thief t_thief = ninjaObj.GetComponent<Thief>();
                t_thief.InitEnemyNinja(direction, 1);
                t_thief.transform.parent = ninjaParent.transform;

            }

            // Set the new spawn cooldown to its spawntime
            f_thiefSpawnTimer = Random.Range(v_thiefSpawnTime.x, v_thiefSpawnTime.y);
        }
        // Decrease spawn cooldown
        f_thiefSpawnTimer -= _t;
    }
}
