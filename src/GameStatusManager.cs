/*
 * GameStatusManager gets or adds a GameStatus component on its own object in Awake and exposes it
 * as gamestatus. GameStatus holds the level-done and crash flags and the per-level counters, and
 * resetAll clears them.
 */
using UnityEngine;

public class GameStatusManager : Singleton <GameStatusManager>
{
	
		public GameStatus gamestatus;
	
		protected GameStatusManager(){}

	// Use this for initialization
	void Awake () 
	{
		// The status lives on the manager's own GameObject, so it is the same component on every
		// access through the manager.
		gamestatus = Instance.GetOrAddComponent<GameStatus>();
	}
}

public class GameStatus : Singleton<GameStatus>
{
		static GameStatus Instance { get { return null; } }
	
		public bool isLevelDone;
		public bool isPlayerCrashed;
	
		public string bundleID = "com.pg.ambulance";
	
	
		public int total_level_monkeys ;
   		public int total_level_ninjas ;
    	public int total_level_astronautas ;
    	public int total_level_mimos;
    	public int total_level_pirates ;

		protected GameStatus(){}
	
	
	public void resetAll()
	{
		Debug.Log("resetar");
		
		isLevelDone = false;
		isPlayerCrashed = false;
		
		total_level_monkeys = total_level_ninjas = total_level_astronautas = total_level_mimos = total_level_pirates= 0;
		
	}
}
