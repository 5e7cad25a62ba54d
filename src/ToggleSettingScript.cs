/*
 * Lets a sprite button switch the shared sound or music setting on GlobalVarHolderScript, chosen
 * by toggleType. Start and each click call UpdateSprites so the sprite shows the current value. A
 * click whose main-camera ray lands on this collider flips the value and logs the change through
 * the FlurryScript from GameGlobals.
 */
using UnityEngine;

public class ToggleSettingScript : MonoBehaviour {

	public ToggleType toggleType;
	public Sprite onSprite;
	public Sprite offSprite;
	private SpriteRenderer spriteRenderer;
	public GameObject globalVarHolder;
	public GameObject mainCamera;
	public GlobalVarHolderScript globalVarScript;
	private FlurryScript flurry;

	public enum ToggleType{Sound,Music};

	// Use this for initialization
	void Start () {
		globalVarHolder = GameObject.FindGameObjectWithTag("GVH");
		globalVarScript = globalVarHolder.GetComponent<GlobalVarHolderScript>();
		// Needs a SpriteRenderer on this object. Any other renderer type leaves spriteRenderer null.
		spriteRenderer = renderer as SpriteRenderer;
		flurry = GameGlobals.getFlurryScript();
		UpdateSprites();
	}
	
	/// <summary>
	/// Picks onSprite when the selected setting is true and offSprite otherwise; each type reads
	/// only its own flag.
	/// </summary>
	void UpdateSprites()
	{
		//check if sound off
		if(toggleType == ToggleType.Sound)
		{
			if(globalVarScript.sound == true)
			{
				spriteRenderer.sprite = onSprite;
			}
			else
			{
				spriteRenderer.sprite = offSprite;
			}
		}
		
		if(toggleType == ToggleType.Music)
		{
			if(globalVarScript.music == true)
			{
				spriteRenderer.sprite = onSprite;
			}
			else
			{
				spriteRenderer.sprite = offSprite;
			}
		}
	}

	// Update is called once per frame
	void Update () {

		if(Input.GetMouseButtonDown(0))
		{
			//get mousedown input
			Ray ray = mainCamera.camera.ScreenPointToRay(Input.mousePosition);
			
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit))
			{
				// Only the first collider hit counts, so an overlapping object in front blocks the
				// toggle.
				if(hit.collider == gameObject.collider)
				{
					
					if(toggleType == ToggleType.Sound)
					{
						if(globalVarScript.sound == true)
						{
							globalVarScript.sound = false;
							flurry.LogEvent("MenuScene: Sound Off");
						}
						else
						{
							globalVarScript.sound = true;
							flurry.LogEvent("MenuScene: Sound On");
						}
					}
					
					print (globalVarScript.sound);

					if(toggleType == ToggleType.Music)
					{
						if(globalVarScript.music == true)
						{
							globalVarScript.music = false;
							flurry.LogEvent("MenuScene: Music Off");
						}
						else
						{
							globalVarScript.music = true;
							flurry.LogEvent("MenuScene: Music On");
						}
						print (globalVarScript.music);

					}
					
					// Refreshes after the flip so the sprite matches the new value in the same
					// frame.
					UpdateSprites();
					
				}
			}
		}
	}
}
