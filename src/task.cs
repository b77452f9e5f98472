/// <summary>
/// 成就任务, currentvalue 为当前计数
/// </summary>
public class task
{
    public string name;
    public string currentvalue;
}
