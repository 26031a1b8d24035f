/*
 * Component that zero-fills a 100-element position array on Awake; Update computes a discarded
 * local value each frame.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TestUnityScript : MonoBehaviour
{
    
    Vector3[] positions;
    
    public Transform target;

    public virtual void Awake ()
    {
        positions = new Vector3[100];
        for (var i = 0; i < positions.Length; ++i)
        {
            positions[i] = Vector3.zero;
        }
    }

    public virtual void Update ()
    {
        var number = 2.3f;
        number = number * 222;
    }

    public virtual void Main ()
    {
    }
}
