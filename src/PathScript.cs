/*
 * Turns a set of waypoint Transforms into world positions through GetPaths and, when selected in
 * the editor, draws them joined by lines, starting from this object.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PathScript : MonoBehaviour {
	public Transform[] paths;

	public bool AttacksPlayer;

    // Use this for initialization
    void Start () {
	
	}

    void Update()
    {
    }

	/// <summary>
	/// Returns a new list on each call, built from the waypoints' current positions.
	/// </summary>
	public List<Vector3> GetPaths()
	{
        List<Vector3> pathsList = new List<Vector3>();
		for (int i = 0; i < paths.Length; i++) 
		{
            pathsList.Add(paths[i].position);
		}
        return pathsList;
	}

    public void OnDrawGizmosSelected()
    {
        if (paths.Length == 0)
            return;

        // The hash-code seed keeps each instance's colour stable across repaints; the clock reseed
        // below undoes it for gameplay.
        UnityEngine.Random.seed = this.GetHashCode();
        float rand = UnityEngine.Random.value;

        Gizmos.color = new Color(UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value, 0.5f);
        Gizmos.DrawLine(this.transform.position, paths[0].position);
        for (int i = 0; i < paths.Length; i++)
        {
            Gizmos.DrawSphere(paths[i].position, 0.2f);
            if (i + 1 < paths.Length)
            {
                if (paths[i])
                    Gizmos.DrawLine(paths[i].position, paths[i+1].position);
            }
        }
        UnityEngine.Random.seed = (int)DateTime.Now.Ticks;
    }
}
