[System.Serializable]
public class Skin {
	/// <summary>
	/// Scene sets this from BEST_SCORE.
	/// </summary>
	public int bestScore;
}
