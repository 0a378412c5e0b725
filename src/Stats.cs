using UnityEngine;

/// <summary>
/// Plain record of play statistics with public fields and no logic; the averages and percentage are
/// stored values, not computed here.
/// </summary>
public class Stats 
{
		public int highScore;
	public int gamesPlayed;
	public int GamesWon;
	public float winPercentage;
	public float sWinningTime; //Shortest Time Collected
	public float aWinningTime; //Average Time Collected
	public int fWinningMoves; //Fewest Moves Made
	public int aWinningMMoves; //Average Moves Made
	public int lWinningStreak; //Longest Winning Streak
	public int lLosingStreak; //Longest Losing Streak
	public int currentStreak; //Current Streak
	public int currentLStreak; //Current Losing Streak
}
