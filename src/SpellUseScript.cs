/*
 * Drives one spell button. Each LateUpdate it greys out and disables the button's collider if the
 * spell is not owned, and re-enables it once GameSceneScript reports the spell off cooldown. On a
 * click that hits its own collider, it either arms KineticThrowingScript with a bomb or kunai or
 * starts slow or shield through GameSceneScript, then logs the press and disables itself. Clicks
 * are found by raycast, and a disabled collider cannot be hit, so the button reacts only while
 * enabled.
 */
using UnityEngine;

public class SpellUseScript : MonoBehaviour {

	public GameSceneScript.SpellType spellType;
	public float waitTime;
	public float waitStart;
	
	public GameObject mainCamera;
	public GameObject cameraTwo;
	public GameObject globalVarHolder;
	public SpellsDataScript spellDataScript;
	
	public KineticThrowingScript throwScript;
	FlurryScript flurry;
	
	public GameSceneScript gameScene;
	
	// Use this for initialization
	void Start () {
		// Start needs mainCamera assigned beforehand, since both scripts are taken from it.
		waitTime = 3.0f;
		globalVarHolder = GameObject.FindGameObjectWithTag("GVH");
		spellDataScript = globalVarHolder.GetComponent<SpellsDataScript>();
		
		throwScript = mainCamera.GetComponent<KineticThrowingScript>();
		
		gameScene = mainCamera.GetComponent<GameSceneScript>();
	}
	
	void EnableButton() {
        collider.enabled = true;
        renderer.material.color = Color.white;
    }
    void DisableButton() {
        collider.enabled = false;
        renderer.material.color = Color.grey;
    }
	
	
	void LateUpdate () {
		flurry = GameGlobals.getFlurryScript();
		
		GlobalVarHolderScript gvh = globalVarHolder.GetComponent<GlobalVarHolderScript>();
		if(!gvh.isSpellOwned(spellType)) {
			DisableButton();
			return;
		}
		// Only enables here; after a click, the button stays disabled until its spell's cooldown
		// flag is clear.
		switch (spellType) {
		case GameSceneScript.SpellType.Bomb:
			if(!gameScene.bombOnCD) EnableButton();
			break;
		case GameSceneScript.SpellType.Kunai:
			if(!gameScene.kunaiOnCD) EnableButton();
			break;
		case GameSceneScript.SpellType.Slow:
			if(!gameScene.slowOnCD) EnableButton();
			break;
		case GameSceneScript.SpellType.Shield:
			if(!gameScene.shieldOnCD) EnableButton();
			break;
		}
		
		if (Input.GetMouseButtonDown (0)) {
			// The ray comes from cameraTwo, not mainCamera, so the button is hit-tested in that
			// camera's view.
			Ray myRay = cameraTwo.camera.ScreenPointToRay(Input.mousePosition);			
			RaycastHit hit;

			if (Physics.Raycast (myRay,out hit) && hit.collider == gameObject.collider) {
				switch (spellType) {
				case GameSceneScript.SpellType.Bomb:
					throwScript.setWeapon(GameSceneScript.SpellType.Bomb);
					break;
				case GameSceneScript.SpellType.Kunai:
					throwScript.setWeapon(GameSceneScript.SpellType.Kunai);
					break;
				case GameSceneScript.SpellType.Slow:
					gameScene.activateSlow();
					break;
				case GameSceneScript.SpellType.Shield:
					gameScene.activateShield();
					break;
				}
					
				if(collider.enabled) {
					GameGlobals.getFlurryScript().LogEvent("GameScene: " + spellType.ToString() + " Button");
				}
				
				waitStart = Time.time;
				// The next LateUpdate re-enables the button only if the spell's cooldown flag is
				// clear by then.
				DisableButton();
			}
		}
	}
}
