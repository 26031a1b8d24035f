/*
 * Lays a grid of Node prefabs over the BoxCollider's area and links nodes closer than twice the
 * spacing as neighbours. It then builds random paths of distinct nodes for a Seeker gesture to
 * trace. FindPath picks the walk and spawns the Seeker at its first node. Update calls FollowPath,
 * which steers the Seeker node by node and hands the finished path to the TutorialSlashPower.
 * Update also draws debug lines, and requests a new path when none exists or when Space or Escape
 * is pressed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Grid : MonoBehaviour 
{
	float width;
	float height;

	public GameObject prefab;

	private GameObject[,] grid;
	public float spaceing = 5f;
	Node[] nodes;
	public Node[] path;

	public int pathIndex;

	public int nodeNumber = 8;
	int numberWide;
	int numberHigh;

	public GameObject gesturePrefab;
	Seeker gesture;

	public TutorialSlashPower slash;

  	bool complete = true;

	// Use this for initialization
	void Start () 
	{

		BoxCollider boxCollider = GetComponent<BoxCollider>();
		width = boxCollider.size.x;
		height = boxCollider.size.y;

		// The +1 puts nodes on both edges; width 40 with spacing 5 gives 9 columns.
		numberWide = (int)(width / (spaceing)) + 1;
		numberHigh = (int)(height / (spaceing)) + 1;

		grid = new GameObject[numberWide, numberHigh];

		nodes = new Node[numberWide * numberHigh];
		
		// IDs run from 1 row by row; with 9 columns, row 1 column 0 gets ID 10.
		int nodeID = 1;

		for (int i = 0; i < numberHigh; i++) 
		{
			for (int c = 0; c < numberWide; c++) 
			{
				// Measured from the transform position minus half the collider size, so columns go
				// left to right and rows bottom to top.
				Vector3 pos = new Vector3(c * spaceing + (transform.position.x - boxCollider.size.x/2), i * spaceing + (transform.position.y - boxCollider.size.y/2), transform.position.z);
				grid[c, i] = (GameObject)Instantiate(prefab, pos, Quaternion.identity);
				grid[c, i].name = "Node#" + i + "," + c;
				grid[c,i].transform.parent = transform;
				grid[c, i].GetComponent<Node>().nodeID = nodeID;
				nodeID ++;
			}
		}

		FindNeighbours();
	}

	/// <summary>
	/// Clears complete, so ShowComplete stays false until FollowPath reaches the last node.
	/// </summary>
	public void StartPath()
	{
		StartCoroutine(FindPath());
		complete = false;
	}

	/// <summary>
	/// Stops any pending path coroutine and destroys the active Seeker.
	/// </summary>
	void OnDisable()
	{
		StopAllCoroutines();
		Abort();
	}

	// Update is called once per frame
	void Update () 
	{

		foreach (Node n in nodes) 
		{
			for (int i = 0; i < numberHigh; i++)
			{
				for (int j = 0; j < numberWide; j++)
				{
					if(Vector3.Distance(grid[j, i].transform.position, n.transform.position) < spaceing * 2) 
					{
						Debug.DrawLine(grid[j, i].transform.position, n.transform.position, Color.red);
					}
				}
			}
		}

		if (path != null)
		{
			for(int i = 1; i < path.Length; i++)
			{
				Debug.DrawLine(path[i].transform.position, path[i-1].transform.position, Color.green);
			}
		}
		else 
		{
			// Keeps requesting a path every frame while the last attempt left none.
			StartCoroutine(FindPath());
		}

		if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Escape))
		{
			StartCoroutine(FindPath());
		}

		if(gesture != null)
		{
			FollowPath();
		}
	}

	public void FindNeighbours()
	{
		// Replaces nodes with every Node found in the scene, which is the set that FindPath picks
		// from.
		nodes =(Node[])FindObjectsOfType(typeof(Node));

		foreach (Node node in nodes) 
		{
			for (int i = 0; i < numberHigh; i++)
			{
				for (int j = 0; j < numberWide; j++)
				{
					if (node == grid[j, i].GetComponent<Node>())
					{
						continue;
					}
					// Below twice the spacing takes in straight (5) and diagonal (about 7.07)
					// neighbours at spacing 5, but not nodes 10 away.
					if(Vector3.Distance(grid[j,i].transform.position, node.transform.position) < (spaceing * 2) && node != grid[j, i]) 
					{
						node.neighbours.Add(grid[j, i].GetComponent<Node>());
					}
				}
			}
		}
	}

	/// <summary>
	/// Runs without pausing up to its yield, so path is set in the same frame it is started; the
	/// Seeker is spawned one frame later.
	/// </summary>
	public IEnumerator FindPath() 
	{
		pathIndex = 0;
		if (gesture != null)
		{
			// Only one Seeker may follow the grid, so any previous one is removed first.
			Destroy(gesture.gameObject);
		}
		int ran = Random.Range(0, nodes.Length);
		path = new Node[nodeNumber];
		path[0] = nodes[ran];

		int i = 1;
		int breakOut = 0;

		//*=== Making the Path ===*//
		while (i < nodeNumber) 
		{
			bool match = false;
			// Each node on the walk needs at least one neighbour, or Random.Range returns 0 on an
			// empty list and indexing fails.
			ran = Random.Range(0, path[i-1].neighbours.Count);
			path[i] = path[i-1].neighbours[ran];

			int count = 0;
			while (count < i)
			{
				// A node already on the path is rejected and index i is drawn again.
				if (path[i] == path[count])
				{
					match = true;
					break;
				}
				else 
				{
					count++;
				}
			}
			
			if (!match) 
			{
				i++;
			}

			// Each draw, accepted or not, counts; the walk is forced out on the 102nd draw with
			// breakOut at 101.
			if (breakOut > 100) 
			{
				Debug.Log("Forced Out");
				break;
			}
			breakOut ++;	
		}

		yield return null;

		// A walk that needed 100 or more draws is discarded like a forced one, and path becomes
		// null so Update retries.
		if (breakOut < 100) 
		{
			GameObject seekerObject = (GameObject)Instantiate(gesturePrefab, path[0].transform.position, Quaternion.identity);
			gesture = seekerObject.GetComponent<Seeker>();
			// Starts at index 1 because the Seeker already stands on path[0].
			pathIndex ++;
			gesture.SetDirection(GetDirection());
		}
		else
		{
			path = null;
		}
	}

	public void FollowPath()
	{
		if (gesture != null)
		{
			// Vector2.Distance ignores z, so only the on-screen gap counts.
			float distance = Vector2.Distance(gesture.transform.position, path[pathIndex].transform.position);

			if (distance < 10f)
			{
				pathIndex ++;
				if (pathIndex < path.Length)
				{
					gesture.SetDirection(GetDirection());
				}
				else 
				{
					// Clearing gesture stops Update from following; the Seeker plays its up
					// animation and destroys itself.
					complete = true;

					gesture.Finished();
					slash.PassPath(path);
					gesture = null;
				}
			}
		}
	}

	public Vector2 GetDirection()
	{
		Vector2 dir = Vector2.zero;

		// Aimed from the Seeker's current position rather than the previous node, and normalized
		// so Seeker.speed alone sets the pace.
		dir = new Vector2(path[pathIndex].transform.position.x - gesture.transform.position.x, path[pathIndex].transform.position.y - gesture.transform.position.y);
		dir.Normalize();
		return dir;
	}

	public bool ShowComplete()
	{
		// complete starts true, so this depends on the slash alone until StartPath runs.
		return (complete && slash.Complete());
	}

	public void Abort()
	{
		if (gesture != null){
			Destroy(gesture.gameObject);
		}
	}
}
