/// <summary>
/// 皮肤换魂数值在 text_SkinNrmal 里的下标
/// </summary>
public enum scrolsliderMold
{
    数值1,
    数值2,
    数值3,
    数值4,
    数值5
}
