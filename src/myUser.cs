/// <summary>
/// 存档数据, LitJson 整体保存在 ObscuredPrefs 的 "myuser" 里
/// </summary>
public class myUser
{
    public int userhunhuonum;
    public long userleijiScore;
    //以下保存的都是 json 字符串
    public string userTaskList;
    public string userFuWenList;
    public string usermydingdan;
}
