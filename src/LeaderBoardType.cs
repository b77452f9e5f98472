/// <summary>
/// Leaderboard kinds, numbered 0 Score, 1 BestScore, 2 Honor by default.
/// </summary>
public enum LeaderBoardType
{
    Score,
    BestScore,
    Honor
}
