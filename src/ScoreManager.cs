/*
 * ScoreManager gets or adds a Score component on its own object in Awake and loads the saved total
 * gold. Score keeps the per-level coin and character counters and levelGold. fixStatus moves
 * levelGold into totalGold, saveStatus writes totalGold to PlayerPrefs, and restart_values clears
 * the level counters.
 */
using UnityEngine;

public class ScoreManager : Singleton <ScoreManager> 
{
	public Score score;

	protected ScoreManager(){}

	// Use this for initialization
	void Awake () 
	{
		score = Instance.GetOrAddComponent<Score>();
		score.setUp();
	}
}

public class Score  : Singleton<Score>
{
	static Score Instance { get { return null; } }

	public int totalGold;
	
	public int levelGold;
	
	public int level_tiny_coins;
	
	public int level_small_coins;
	
	public int level_coins;
	
	public int level_medium_coins;
	
	public int level_big_coins;
	
	
	public int level_monkeys ;
    public int level_ninjas ;
    public int level_astronauts ;
    public int level_mimos;
    public int level_pirates ;
	
	public int total_monkeys ;
    public int total_ninjas ;
    public int total_astronauts ;
    public int total_mimos;
    public int total_pirates ;
	
	
	public string BEST_SCORE_GOLD = "total_sabed_score";

	public readonly int win = 2500;
	
	public readonly string GOLD = "GameGoldSavedTotal";


	protected Score(){}
	
	
	public void setUp()
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so the first run starts with 0 gold.
		totalGold = PlayerPrefs.GetInt(GOLD);

	}
	
	
	public void saveStatus()
	{
		PlayerPrefs.SetInt(GOLD, totalGold);
	}

	/// <summary>
	/// For example, totalGold 1000 and levelGold 250 give 1250 and 0. The result is persisted only
	/// when saveStatus is called afterwards.
	/// </summary>
	public void fixStatus()
	{
		totalGold += levelGold;
		
		levelGold=0;
	}
	
	public void restart_values()
	{
		level_tiny_coins = 0;
		level_small_coins = 0;
		level_coins = 0;
		level_medium_coins = 0;
		level_big_coins = 0;
		levelGold = 0;
		
		level_monkeys = level_ninjas = level_astronauts = level_mimos = level_pirates = 0;
	}
	
}
