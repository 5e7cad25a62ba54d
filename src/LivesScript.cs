/*
 * Each frame, shows the first livesLeft heart icons and hides the rest, reading the count from the
 * script on the object tagged "GVH", which Start finds once.
 */
using UnityEngine;

public class LivesScript : MonoBehaviour 
{
	public Transform[] hearts;
	public GameObject globalVarHolder;
	public GlobalVarHolderScript globalVarScript;

	void Start()
	{
		this.globalVarHolder = GameObject.FindGameObjectWithTag ("GVH");
		this.globalVarScript = this.globalVarHolder.GetComponent<GlobalVarHolderScript> ();
	}

	void Update()
	{
        setLife((int)this.globalVarScript.livesLeft);
	}

	void setLife(int life)
	{
		for(int i=0; i<this.hearts.Length; i++)
		{
			if(i < life)
			{
				this.hearts[i].gameObject.SetActive(true);
			}
			else
			{
				this.hearts[i].gameObject.SetActive(false);
			}
		}
	}
}
