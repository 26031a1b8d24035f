/*
 * Each frame, rotates the object inside nested Benchy sections, then translates it outside the
 * timing.
 */
using System;
using UnityEngine;

[System.Serializable]
public class USTest : MonoBehaviour
{
    public virtual void Start ()
    {
    }

    public virtual void Update ()
    {
        DoSomeWork();
    }

    public virtual void DoSomeWork ()
    {
        Benchy.Begin(string.Empty);
        Benchy.Begin("Rotation test");
        // Scaled by deltaTime: 5 degrees per second about Y, so 0.1 degrees at a 0.02-second
        // frame.
        transform.Rotate(0, 5 * Time.deltaTime, 0);
        Benchy.End("Rotation test");
        Benchy.End(string.Empty);
        transform.Translate(0, 0, 2);
    }

    public virtual void Main ()
    {
    }
}
