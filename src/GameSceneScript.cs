/*
 * Runs a play session. Start resets score and level on the shared GlobalVarHolderScript found by
 * the GVH tag and, outside tutorials, raises difficulty on a timer. Each spell follows one
 * pattern: an activate method sets an active flag and a cooldown timer, Invoke ends the effect,
 * and Update counts the cooldowns down in real time and calls the matching Ready method once a
 * timer drops below zero. LoseLife lowers livesLeft unless shielded. Update copies lives into the
 * holder and, at zero, fades out, halves time and chains GameOver and GameOverScene to load scene
 * index 2.
 */
using UnityEngine;

public class GameSceneScript : MonoBehaviour {

	public bool isTutorial;
	public SpellType nextWeapon;

	/// <summary>
	/// Real-time stamp of the previous frame, kept by DeltaRealtime so cooldowns ignore
	/// Time.timeScale.
	/// </summary>
	private float lastInterval;
	private float timeNow;

	public float livesLeft = 3;
	public float IncrementDifficultyTime = 7.0f;
	public float shieldLength = 3.0f;
	public float shieldCDLength = 20.0f;
	public float slowLength = 3.0f;
	public float slowCDLength = 20.0f;

	public float bombCDLength = 5.0f;
	public float kunaiCDLength = 5.0f;

	public bool isShielded;
	public bool shieldOnCD;
	private float shieldCDTimeLeft;
	public float shieldCDStartTime;

	public bool isSlowed;
	public bool slowOnCD;
	private float slowCDTimeLeft;
	public float slowCDStartTime;

	public bool bombOnCD;
	private float bombCDTimeLeft;
	private float bombCDStartTime;

	public bool kunaiOnCD;
	private float kunaiCDTimeLeft;
	private float kunaiCDStartTime;
	

	public Transform damageDisplay;
	public Transform shieldDisplay;

	public GameObject globalVarHolderPrefab;
	public GameObject globalVarHolder;
	public GlobalVarHolderScript globalVarScript;
	public SlowSoundScript slowSoundScript;
	public ShieldDisplayScript shieldScript;

	public enum SpellType{Shuriken, Bomb, Kunai, Shield, Slow};
	private bool gameOver = false;

	// Use this for initialization
	void Awake ()
	{

	}

	void Start () {

		globalVarHolder = GameObject.FindGameObjectWithTag("GVH");
		globalVarScript = globalVarHolder.GetComponent<GlobalVarHolderScript>();
		globalVarScript.score=0;
		globalVarScript.livesLeft = livesLeft;

		// Seeds the stamp so the first DeltaRealtime call measures from Start, not from app
		// launch.
		lastInterval = Time.realtimeSinceStartup;

		if(isTutorial==false)
		{
			// The first call comes 3 seconds after Start; tutorials never raise the level.
			InvokeRepeating("IncrementLevel", 3.0f,IncrementDifficultyTime);	//call IncrementLevel every n seconds.
		}

		shieldScript = shieldDisplay.GetComponent<ShieldDisplayScript>();

		globalVarScript.isTutorial = isTutorial;
		//reset level
		globalVarScript.ResetLevel();
	}
	
	public void IncrementLevel()
	{
		globalVarScript.IncrementLevel();
	}
	
	public int GetLevel()
	{
		return globalVarScript.GetLevel();
	}

	public void LoseLife(int numLives=1)
	{
		OverlayDisplayScript overlayScript = damageDisplay.GetComponent<OverlayDisplayScript>();


		// At most 3 lives are lost per hit. A hit bigger than the lives left takes the rest.
		if(numLives > 3)
		{
			numLives = 3;
		}
		// Shielded hits cost nothing, and with no lives left an unshielded hit is ignored.
		if(livesLeft>0 && isShielded==false)
		{
			livesLeft -= numLives;
			overlayScript.TakeDamage(false);
			GameGlobals.getFlurryScript().LogEvent("Player Loses " + numLives + " Live(s)");
		}
		
		if(isShielded==true)
		{
			GameGlobals.getFlurryScript().LogEvent("Shield blocks " + numLives + " Damage");
			overlayScript.TakeDamage(true);
		}
	}

	public bool activateShield()
	{
		// Refuses while the shield is active or cooling down. The cooldown starts at activation,
		// so with the defaults at normal speed a new shield is possible 20 seconds after this one
		// began, 17 after it ended.
		if(shieldOnCD || isShielded == true)
		{
			return false;
		}
		//Set flags to true
		shieldOnCD = true;
		isShielded = true;

		OverlayDisplayScript overlay = GameGlobals.GetOverlayDisplayScript();
		overlay.ActivateSpell(shieldLength, SpellType.Shield);
		//invoke respective methods
		Invoke("shieldOff", shieldLength);

		//Set cooldown and cooldown timer
		shieldCDTimeLeft = shieldCDLength;
		shieldScript.Activate(true);

		return true;
	}

	public float getCoolDown(SpellType type)
	{
		
		// Values are seconds left; once a timer has run out it stays slightly below zero. Shuriken
		// falls to the default and reads 0.
		switch(type)
		{
		case SpellType.Bomb: return bombCDTimeLeft;
			
		case SpellType.Kunai: return kunaiCDTimeLeft;
		case SpellType.Shield: return shieldCDTimeLeft;
		case SpellType.Slow: return slowCDTimeLeft;
		default: return 0.0F;
		}
		
	}

	void shieldOff()
	{
		print ("Spell: Shield off");	
		shieldScript.Activate(false);
		isShielded = false;
	}

	void shieldReady()
	{
		print ("Spell: Shield Ready");
		shieldOnCD = false;
	}

	public bool activateSlow()
	{
		if(slowOnCD || isSlowed == true)
		{
			return false;
		}

		slowOnCD = true;
		isSlowed = true;
		//set invokes
		Invoke("slowOff", slowLength);
		slowSoundScript.PlaySlowSound(slowLength);
		//cooldown timer
		slowCDTimeLeft = slowCDLength;

		OverlayDisplayScript overlay = GameGlobals.GetOverlayDisplayScript();
		overlay.ActivateSpell(slowLength, SpellType.Slow);

		Time.timeScale = 0.5f;

		return true;
	}

	void slowOff()
	{
		print ("Spell: Slow off");
		Time.timeScale = 1.0f;
		isSlowed = false;
	}

	void slowReady()
	{
		print ("Spell: Slow Ready");
		slowOnCD = false;
	}

	/// <summary>
	/// Kunai and Bomb are one-shot and reset nextWeapon to Shuriken, which stays until another
	/// script changes it.
	/// </summary>
	public SpellType throwWeapon()
	{
		//throw weapon then activate wait time if needed.
		switch (nextWeapon)
		{


		case SpellType.Shuriken:
			return SpellType.Shuriken;

		case SpellType.Kunai:
			nextWeapon = SpellType.Shuriken;
			return SpellType.Kunai;
			
		case SpellType.Bomb:
			nextWeapon = SpellType.Shuriken;

			return SpellType.Bomb;

		default: 
			return SpellType.Shuriken;
		}
	}


	void activateBomb()
	{
		bombOnCD = true;
		bombCDTimeLeft = bombCDLength;
	}

	void bombReady()
	{
		print ("Spell: Bomb Ready");
		bombOnCD = false;
	}

	void activateKunai()
	{
		kunaiOnCD = true;
		kunaiCDTimeLeft = kunaiCDLength;
	}

	void kunaiReady()
	{
		print ("Spell: Kunai Ready");
		kunaiOnCD = false;
	}

	//activate cooldowns
	public void activateWeapon(SpellType weaponType)
	{
		// Only Bomb and Kunai start a cooldown here; Shield and Slow have their own activate
		// methods and only print.
		switch(weaponType)
		{
		case SpellType.Bomb: activateBomb();break;
		case SpellType.Kunai: activateKunai();break;
		case SpellType.Shuriken: break;
		default: print ("That's not a weapon!");break;
		}
	}
	
	/// <summary>
	/// Returns real seconds since the previous call and moves the stamp forward. Update calls it
	/// every frame, even when paused, so time spent at timeScale 0 is never added to a cooldown.
	/// </summary>
	private float DeltaRealtime() {

		float lastTime = lastInterval;
		timeNow = Time.realtimeSinceStartup;
		lastInterval = timeNow;
		
		return(timeNow-lastTime);
	}

	// Update is called once per frame
	void Update () {
		
		float deltaTime = DeltaRealtime ();
		
		
		globalVarScript.livesLeft = livesLeft;
		
		//check Cooldowns:
		if(Time.timeScale !=0)
		{
			// A timer counts down while it is at or above zero, and the frame after it drops
			// below, the Ready call clears the flag. Example: a 5-second bomb at 60 fps goes
			// negative around frame 301, and bombReady runs on the next frame.
			if(bombCDTimeLeft>=0)
			{
				bombCDTimeLeft -= deltaTime;
			}
			else if(bombOnCD)
			{
				bombReady();
			}

			if(kunaiCDTimeLeft>=0)
			{
				kunaiCDTimeLeft -= deltaTime;
			}
			else if(kunaiOnCD)
			{
				kunaiReady();
			}

			if(shieldCDTimeLeft>=0)
			{
				shieldCDTimeLeft -=deltaTime;
			}

			else if (shieldOnCD)
			{
				shieldReady();
			}

			if(slowCDTimeLeft>=0)
			{
				slowCDTimeLeft -=deltaTime;
			}

			else if (slowOnCD)
			{
				slowReady();
			}
			
		}
		// gameOver makes this block run once even though livesLeft stays at or below zero.
		if(livesLeft <=0 && gameOver==false)
		{
			gameOver = true;
			//Call Overlay Display

			OverlayDisplayScript overlayScript = GameGlobals.GetOverlayDisplayScript();
			overlayScript.FadeToWhite();

			Time.timeScale = 0.5f;

				
			// At half speed this 0.5-second Invoke fires after about one real second.
			Invoke ("GameOver", 0.5f);
			GameGlobals.getFlurryScript().LogEvent("Player dies at level " + GetLevel());
		}
	}

	void GameOver()
	{
		Debug.Log("gameOver");

		// Each active object named OpeningScreen closes its door before the scene change a second
		// later.
		foreach (GameObject go in FindObjectsOfType(typeof(GameObject)))
		{
			if (go.name == "OpeningScreen")
			{
				go.GetComponent<OpeningScreenScript>().MoveDoor(false);
			}
		}

		Invoke ("GameOverScene", 1);
	}
	
	void GameOverScene()
	{
		// Loads the scene at build index 2.
		Application.LoadLevel(2);
	}

}
