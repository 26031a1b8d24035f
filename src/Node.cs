/*
 * A grid point with a numeric ID and a list of adjacent nodes that Grid fills.
 */
using UnityEngine;
using System.Collections.Generic;

public class Node : MonoBehaviour 
{
    public int nodeID;
    internal List<Node> neighbours = new List<Node>();
}
