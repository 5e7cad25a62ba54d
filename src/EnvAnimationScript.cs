using UnityEngine;

public class EnvAnimationScript : MonoBehaviour {

	public GameObject objToPop;
	public bool objPop;
	public Animator objAnim;
	// Use this for initialization
	void Start () {
		if(objToPop != null)
		{
			// Expects the Animator on the first grandchild of objToPop. It throws if either child
			// is missing.
			objAnim = objToPop.transform.GetChild(0).GetChild(0).GetComponent<Animator>();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		if(objAnim!=null)
		{
			if(objPop == true)
			{
				objAnim.SetBool("pop", true);
			}
			
			else
			{
				objAnim.SetBool("pop", false);
			}
		}
		
	}
}
