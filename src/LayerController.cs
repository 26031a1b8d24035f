/*
 * Scrolls each layer to the left at speed units per second, and wraps it back to reset's x and z,
 * keeping its own y, once it passes complete's x.
 */
using UnityEngine;
using System.Collections.Generic;

public class LayerController : MonoBehaviour
{
    public GameObject reset;
    public GameObject complete;
    public float speed;
    public List<GameObject> layers = new List<GameObject>();

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    public void Update()
    {
        if (layers != null)
        {
            foreach (GameObject layer in layers)
            {
                if (layer.transform.position.x < complete.transform.position.x)
                {
                    layer.transform.position = new Vector3(reset.transform.position.x, layer.transform.position.y, reset.transform.position.z);
                    // A wrapped layer that carries a TreeLayer also has ChangeHeight called on it,
                    // once per wrap.
                    if (layer.GetComponent<TreeLayer>() != null)
                    {
                        layer.GetComponent<TreeLayer>().ChangeHeight();
                    }
                }
                // Scaled by Time.deltaTime, so speed 100 moves a layer 100 units per second
                // whatever the frame rate.
                float moveDistance = speed * Time.deltaTime;
                layer.transform.position += new Vector3(-moveDistance, 0, 0);
            }
        }
    }
}
