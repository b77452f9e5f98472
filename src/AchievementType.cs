/// <summary>
/// 成就id, ToString() 作为上报的 id
/// </summary>
public enum AchievementType
{
}
