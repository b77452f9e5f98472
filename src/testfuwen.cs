/// <summary>
/// 保存的符文
/// </summary>
public class testfuwen
{
    public int number;
    public string des;
    public string colorstr;
}
