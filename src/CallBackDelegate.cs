/// <summary>
/// 网络请求回调  success:是否成功  result:解析后的返回数据
/// </summary>
public delegate void CallBackDelegate(bool success, object result);
