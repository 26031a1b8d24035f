/*
 * Builds the level scenery. In Start it picks the ground and background prefabs for the season in
 * Wrapper.Instance.CurrentLevel. It then instantiates both at the origin, at z groundDepth and
 * backgroundDepth, and parents them to this object.
 */
using UnityEngine;

public class SpriteContainer : MonoBehaviour 
{
    public GameObject springGround;
    public GameObject springBackground;
    public GameObject summerGround;
    public GameObject summerBackground;
    public GameObject fallGround;
    public GameObject fallBackground;
    public GameObject winterGround;
    public GameObject winterBackground;
    private GameObject currentGround;
    private GameObject currentBackground;
    /// <summary>
    /// Separate z values keep the ground and background on distinct depths; the defaults place the
    /// background 2 units further along z.
    /// </summary>
    public float groundDepth = 10;
    public float backgroundDepth = 12;

    /// <summary>
    /// CurrentGround and CurrentBackground hold the chosen prefabs, not the instances created in
    /// Start.
    /// </summary>
    public GameObject CurrentGround
    {
        get { return currentGround; }
        set { currentGround = value; }
    }
    public GameObject CurrentBackground
    {
        get { return currentBackground; }
        set { currentBackground = value; }
    }

    // Use this for initialization
    private void Start () 
    {
        int seasonIndex = Wrapper.Instance.CurrentLevel;

        // Only these four level values select a pair; any other value leaves currentGround and
        // currentBackground as they were before Instantiate.
        switch(seasonIndex)
        {
            case (int)Level.Summer:
                currentGround = this.summerGround;
                currentBackground = this.summerBackground;
            break;
            case (int)Level.Spring:
                currentGround = this.springGround;
                currentBackground = this.springBackground;
            break;
            case (int)Level.Fall:
                currentGround = this.fallGround;
                currentBackground = this.fallBackground;
            break;
            case (int)Level.Winter:
                currentGround = this.winterGround;
                currentBackground = this.winterBackground;
            break;
        }

        GameObject groundHandle = (GameObject)Instantiate(currentGround, new Vector3(0, 0, groundDepth), Quaternion.identity);
        // Created at a world position and then parented, so each keeps its world position under
        // this object.
        groundHandle.transform.parent = transform;

        GameObject backgroundHandle = (GameObject)Instantiate(currentBackground, new Vector3(0, 0, backgroundDepth), Quaternion.identity);
        backgroundHandle.transform.parent = transform;
    }
}
