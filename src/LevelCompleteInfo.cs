/// <summary>
/// Plain data holder for a finished level's results: candy counts, time, stars and scores.
/// </summary>
public class LevelCompleteInfo
{
	public int candyPicked;

	public int totalCandy;

	public int timeSpent;

	public int starsAmount;

	public int totalScore;

	public int candyScore;

	public int timeScore;

	public bool newHighscore;
}
