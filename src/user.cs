/// <summary>
/// 排行榜一行
/// </summary>
public class user
{
    public string userName;
    public string score;
    public string occupation;
}
