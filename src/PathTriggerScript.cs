/*
 * Picks a movement path at random from the PathScript children of this object and draws an editor
 * marker for it. Callers pass a PathType, and only DontAttackPlayer filters: it rejects paths
 * flagged as attacking the player and draws again.
 */
using UnityEngine;
using System.Collections.Generic;

public class PathTriggerScript : MonoBehaviour {
	
	public enum PathType {
		AttackPlayer,
		All,
		DontAttackPlayer,
		Crazy
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Every child is expected to carry a PathScript. A rejected path re-enters this method with
	/// the same type, and each draw is independent.
	/// </summary>
	public List<Vector3> GetRandomPath(PathType pathType) {
		int randomNum = Random.Range(0, transform.childCount);
		Transform childTransform = transform.GetChild(randomNum);
		PathScript pathScript = childTransform.GetComponent<PathScript>();
		
		List<Vector3> returnPath = pathScript.GetPaths();
		if(pathScript.AttacksPlayer && pathType == PathType.DontAttackPlayer) {
			returnPath = GetRandomPath(pathType);
		}
		
		return returnPath;
	}
	
	void OnDrawGizmos() {
		Color c = Color.cyan;
		c.a = 0.4f;
		Gizmos.color = c;
		
		Vector3 cubeSize = Vector3.one * 5;
		Vector3 pos = transform.position;
		// Raises the centre by half the cube height so the 5-unit cube sits on the trigger
		// position instead of being centred on it.
		pos.y += cubeSize.y/2;
		Gizmos.DrawWireCube(pos, cubeSize);
	}
}
