/*
 * Moves an on-screen marker toward a target object, keeps it inside xBounds and yBounds at a fixed
 * depth, and turns it to point at the target. InIt must be called to set the target. When the
 * target has a Ninja, a child text mesh shows its health and is removed once health drops to zero;
 * a TutorialNinja target shows a fixed message instead. The marker destroys itself when the target
 * is gone or collides with it.
 */
using UnityEngine;

public class Arrow : MonoBehaviour {

    public GameObject target;
    internal GameObject Target { get { return target; } set { target = value; } }

    /// <summary>
    /// Each bound is stored as (min, max): the x component is the lower limit and y the upper.
    /// </summary>
    public Vector2 xBounds;
    public Vector2 yBounds;
    /// <summary>
    /// Z coordinate written on every Move.
    /// </summary>
    private int depth = 2;

    private Vector2 screenCenter;

    private tk2dTextMesh mesh;
    private Ninja targetNinja;
    private int lastHealth;

    public void InIt(GameObject target) {
        this.target = target;
        if(target.GetComponent<Ninja>() != null) {
            targetNinja = target.GetComponent<Ninja>();
            mesh = GetComponentInChildren<tk2dTextMesh>();
            UpdateTextMesh();
        }
    }

    /// <summary>
    /// Tutorial targets get fixed text; any other target falls through to the health display path.
    /// </summary>
    public void InIt(GameObject target, string message) {
        this.target = target;
        if(target.GetComponent<TutorialNinja>() != null) {
            mesh = GetComponentInChildren<tk2dTextMesh>();
            mesh.text = message;
            mesh.Commit();
        } else InIt(target);
    }
	// Use this for initialization
	void Start () {
        // Integer division, so a 1025-pixel-wide screen gives a center x of 512.
        screenCenter = new Vector2(Screen.width / 2, Screen.height / 2);
	}
	
	// Update is called once per frame
	void Update () {
        if (target == null)
        {
            Destroy(gameObject);
        }
        else
        {
            // The whole offset is added in one frame, so the marker lands on the target and
            // Restrict pulls it back to the edge; a target at x=900 with xBounds (50, 800) leaves
            // it at x=800.
            Vector3 direction = Direction(transform.position, target.transform.position);
            Move(direction);
            Restrict();

            // Positive when the marker is left of screen center, which flips it 180 degrees about
            // y.
            float yRotation = AxisRotation(transform.position.x, screenCenter.x);
            float z = 0f;
            if(yRotation > 0.0f) {
                z = 180.0f;
            }

            float x = 0f;
            // A target above or below the y range flips the marker 180 degrees about x.
            if(target.transform.position.y > yBounds.y || target.transform.position.y < yBounds.x) {
                x = 180f;
            }

            transform.LookAt(target.transform.position);
            Quaternion quat = Quaternion.identity;
            // LookAt is used only for its x euler angle, which becomes the z angle of the final
            // rotation.
            quat.eulerAngles = new Vector3(x, z, transform.rotation.eulerAngles.x);
            transform.rotation = quat;


            // Reapplied every frame so the text stays upright however the marker turns.
            if (mesh != null)
            {
                UpdateTextMesh();
            }
        }
	}

    void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.gameObject == target)
        {
            Destroy(this.gameObject);
        }
    }

    private void Restrict()
    {
        // Clamps x and y into their bounds; z is kept.
        float x = transform.position.x;
        float y = transform.position.y;
        float z = transform.position.z;

        if(x < xBounds.x) {
            x = xBounds.x;
        } else if (x > xBounds.y) {
            x = xBounds.y;
        }

        if(y < yBounds.x) {
            y = yBounds.x;
        } else if(y > yBounds.y) {
            y = yBounds.y;
        }

        transform.position = new Vector3(x, y, z);
    }

    private void Move(Vector3 direction)
    {
        transform.position += direction;
        transform.position = new Vector3(transform.position.x, transform.position.y, depth);
    }

    private void Move()
    {
        int i_amount = 5;

        if (Input.GetKey(KeyCode.UpArrow))
        {
            transform.position += new Vector3(0f, i_amount, 0f);
        }

        if (Input.GetKey(KeyCode.DownArrow))
        {
            transform.position += new Vector3(0f, -i_amount, 0f);
        }

        if (Input.GetKey(KeyCode.LeftArrow))
        {
         transform.position += new Vector3(-i_amount, 0f, 0f);
        }

        if (Input.GetKey(KeyCode.RightArrow))
        {
            transform.position += new Vector3(i_amount, 0f, 0f);
        }
    }

    private float AxisRotation(float point1, float point2)
    {
        return point2 - point1;
    }

    private Vector3 Direction(Vector3 point1, Vector3 point2) 
    {
        return point2 - point1;
    }

    /// <summary>
    /// lastHealth starts at 0, so the first positive health always writes the text, while a target
    /// at 0 health on the first call is left unchanged.
    /// </summary>
    private void UpdateTextMesh() {
        mesh.transform.rotation = Quaternion.identity;
        if (targetNinja != null)
        {
            int currentHealth = targetNinja.i_enemyHealth;
            if (currentHealth != lastHealth)
            {
                if (currentHealth > 0)
                {
                    mesh.text = currentHealth.ToString();
                    mesh.Commit();
                }
                else
                {
                    Destroy(mesh.gameObject);
                }
            }
            lastHealth = currentHealth;
        }
    }
}
