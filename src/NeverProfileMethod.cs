/*
 * Declares an empty attribute type with no members, usable only as a marker.
 */
using System;
using UnityEngine;

[System.Serializable]
public class NeverProfileMethod : System.Attribute {}
