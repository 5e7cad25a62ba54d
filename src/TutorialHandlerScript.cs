/*
 * Runs the tutorial as a chain of steps: a timer every quarter second moves to the next
 * TutorialState once the current one is marked finished, and RunState starts that step's dialogue,
 * hand animation or zombie spawns. Shoot, dialogue and zombie-death events from other scripts set
 * stateFinished when the step's goal is met. The last step opens the doors and loads the game
 * scene.
 */
using UnityEngine;
using System.Collections;

public class TutorialHandlerScript : MonoBehaviour {

	private TutorialState state;
	/// <summary>
	/// Starts true while state starts at A_Intro, the enum default, so the first tick moves
	/// straight to B_ShowShootDialogue.
	/// </summary>
	private bool stateFinished = true;
	private int shurikensThrown = 0;
	private int zombiesKilled = 0;
	private DialogueHandlerScript dialogueScript;
	private HandScript handScript;
	private enum TutorialState 
	{ 
		A_Intro, 
		B_ShowShootDialogue, 
		C_ShowShoot, 
		D_TryZombiesDialogue, 
		E_TryZombies, 
		F_TryMovingDialogue, 
		G_TryMoving, 
		H_Conclusion, 
		I_NewGame
	};

	public Transform dialogue;
	public Transform tutorialHand;
	public Transform[] zombieSpawners;
	public Transform[] doors;
	
	private ZombieSpawnerScript[] spawners;


	/// <summary>
	/// Subscribed in Awake so no shoot, death or dialogue event raised before Start is missed;
	/// removed in OnDestroy, when the scene that holds this ends.
	/// </summary>
	void Awake()
	{
		DialogueHandlerScript.onDialogue += EventOnDialogue;
		KineticThrowingScript.onShootEvent += EventOnShoot;
		ZombieScript.onZombieDeath += EventOnZombieDeath;
	}

	void OnDestroy()
	{
		DialogueHandlerScript.onDialogue -= EventOnDialogue;
		KineticThrowingScript.onShootEvent -= EventOnShoot;
		ZombieScript.onZombieDeath -= EventOnZombieDeath;
	}

	void Start () 
	{
		dialogueScript = dialogue.GetComponent<DialogueHandlerScript>();
		handScript = tutorialHand.GetComponent<HandScript>();
		spawners = new ZombieSpawnerScript[zombieSpawners.Length];
		for(int i = 0; i < zombieSpawners.Length; i++)
		{
			spawners[i] = zombieSpawners[i].GetComponent<ZombieSpawnerScript>();
		}

		// Polling starts at once and repeats every 0.25 s; a step advances on a tick, not inside
		// the event that finished it.
		InvokeRepeating("TutorialUpdate", 0f, 0.25f);
	}

	void TutorialUpdate()
	{
		if(stateFinished)
		{
			// Adds one to the enum, so steps run in declaration order and none is skipped.
			state = state + 1;
			stateFinished = false;
			RunState(state);
			print(state);
		}
	}

	private void RunState(TutorialState stateToRun)
	{
		switch(stateToRun)
		{
		case TutorialState.B_ShowShootDialogue:
			dialogueScript.AddDialogue("Welcome to Ninjas Vs Zombies!");
			dialogueScript.AddDialogue("Lets start with throwing your shurikens.");
			dialogueScript.AddDialogue("Tap and swipe the screen to throw!");
			dialogueScript.AddFinished();
			break;
		case TutorialState.C_ShowShoot:
			handScript.AnimateHand();
			break;
		case TutorialState.D_TryZombiesDialogue:
			tutorialHand.gameObject.SetActive(false);
			dialogueScript.AddDialogue("Good Job! Now lets try something more interesting");
			dialogueScript.AddDialogue("Take out these zombies!");
			dialogueScript.AddFinished();
			break;
		case TutorialState.E_TryZombies:
			SpawnZombies(2, ZombieScript.ZombieType.Cant_Move);
			break;
		case TutorialState.F_TryMovingDialogue:
			dialogueScript.AddDialogue("Great work! Zombies don't usually stay still... ");
			dialogueScript.AddDialogue("Let's try zombies that move! ");
			dialogueScript.AddFinished();
			break;
		case TutorialState.G_TryMoving:
			SpawnZombies(2, ZombieScript.ZombieType.Harmless);
			break;
		case TutorialState.H_Conclusion:
			dialogueScript.AddDialogue("Alright! That was easy enough.");
			dialogueScript.AddDialogue("It's time to move on to the real deal.");
			dialogueScript.AddFinished();
			break;
		// No event handler checks I_NewGame, so stateFinished stays false and later ticks leave
		// the state unchanged.
		case TutorialState.I_NewGame:
			//move doors
			StartCoroutine(LoadNewGame());

			break;
		}
	}

	private void SpawnZombies(int num, ZombieScript.ZombieType zType)
	{
		for(int i = 0; i < num; i++)
		{
			// Uses spawners from index 0, so zombieSpawners needs at least num entries; the
			// tutorial asks for 2.
			spawners[i].SpawnZombie(zType);
		}
	}

	private void EventOnShoot()
	{
		if(state == TutorialState.C_ShowShoot)
		{
			shurikensThrown++;
			// Finishes on the second throw: the count goes 1, then 2.
			if(shurikensThrown > 1)
			{
				stateFinished = true;
			}
		}
	}

	private void EventOnZombieDeath(GameObject zombie)
	{
		switch(state)
		{
		case TutorialState.D_TryZombiesDialogue:
		// Kills are also counted while the zombie dialogue is still showing.
		case TutorialState.E_TryZombies:
			zombiesKilled++;
			if(zombiesKilled >= 2)
			{
				// Reset so the moving-zombie step counts its own two kills from zero.
				zombiesKilled = 0;
				stateFinished = true;
			}
			break;
		case TutorialState.G_TryMoving:
			zombiesKilled++;
			if(zombiesKilled >= 2)
			{
				zombiesKilled = 0;
				stateFinished = true;
			}
			break;
		}
	}

	private void EventOnDialogue(int dialogueNum)
	{
		print("EventOnDialogue: " + dialogueNum);
		switch(state)
		{
		case TutorialState.B_ShowShootDialogue:
			// The three-line dialogues finish at index 2, their last line; the D dialogue finishes
			// on its first callback, since any index is 0 or more.
			if(dialogueNum >= 2)
			{
				stateFinished = true;
			}
			break;
		case TutorialState.D_TryZombiesDialogue:
			if(dialogueNum >= 0)
			{
				stateFinished = true;
			}
			break;
		case TutorialState.F_TryMovingDialogue:
			if(dialogueNum >= 2)
			{
				stateFinished = true;
			}
			break;
		case TutorialState.H_Conclusion:
			if(dialogueNum >= 2)
			{
				stateFinished = true;
			}
			break;
		}
	}

	private IEnumerator LoadNewGame()
	{
		// Waits 3 s, closes the doors with MoveDoor(false), waits 1.5 s more, then clears
		// isTutorial on the GVH-tagged holder before loading GameScene.
		yield return new WaitForSeconds(3.0f);
		
		foreach(Transform door in doors)
		{
			door.GetComponent<OpeningScreenScript>().MoveDoor(false);
		}
		
		yield return new WaitForSeconds(1.5f);

		GameObject globalVarHolder = GameObject.FindGameObjectWithTag("GVH");
		GlobalVarHolderScript gvh = globalVarHolder.GetComponent<GlobalVarHolderScript>();
		gvh.isTutorial = false;
		Application.LoadLevel("GameScene");
	}

	// Update is called once per frame
	void Update () {
	
	}
}
