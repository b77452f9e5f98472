/*
 * Culls rank rows by disabling the Image and four child Text components of each entry in
 * Uimanager._instance.paihanglist whose world y lies outside a band. The band spans 4.5 units
 * above and below the ScrollRect's position, recorded once in Start. VCValueChanged rechecks every
 * row and first runs 0.3 seconds after Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class rankscroll : MonoBehaviour
{
    public static rankscroll _instance;

    public ScrollRect scroRect;
    public VerticalLayoutGroup group;
    public GameObject prefab_item;
    public int maxCount = 200;

    private List<GameObject> list;//创建的对象的列表
    private float scroRect_MinHight;
    private float scroRect_MaxHight;

    private void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        Debug.Log("scpos= "+scroRect.transform.position.y);
        Debug.Log("sclopos= "+scroRect.transform.localPosition.y);

        // The band is fixed from the position at Start and does not follow later moves. Example:
        // position y 2 gives a visible band from -2.5 to 6.5.
        scroRect_MaxHight = scroRect.transform.position.y + 4.5f;
        scroRect_MinHight = scroRect.transform.position.y - 4.5f;
        Debug.Log(scroRect_MaxHight + " scroRect.transform.position.y");

        StartCoroutine(IEShowInit());
    }

    // 改 滑动响应 显示条目
    public void VCValueChanged()
    {
        // Does nothing when the list is null or empty.
        if (Uimanager._instance.paihanglist!=null&&Uimanager._instance.paihanglist.Count > 0)
        {
            Uimanager._instance.paihanglist.ForEach(p =>
            {
                CheckPos(p.transform);
            });
        }
       
    }

    // 当前处于scrollRect内的显示条目
    private void CheckPos(Transform obj)
    {
        Vector3 pos = obj.position;
        GameObject go = obj.gameObject;
        // Both bounds are inclusive: in that example, a row at exactly 6.5 is shown.
        if (pos.y >= scroRect_MinHight && pos.y <= scroRect_MaxHight)
        {
            ShowItem(go);
        }
        else
        {
            HideItem(go);
        }
    }

    private void ShowItem(GameObject go)
    {
        // Each row needs an Image on itself and a Text on each of its first four children;
        // disabling components instead of deactivating the row leaves the layout group's spacing
        // unchanged.
        go.GetComponent<Image>().enabled = true;
        go.transform.GetChild(0).GetComponent<Text>().enabled = true;
        go.transform.GetChild(1).GetComponent<Text>().enabled = true;
        go.transform.GetChild(2).GetComponent<Text>().enabled = true;
        go.transform.GetChild(3).GetComponent<Text>().enabled = true;
    }

    private void HideItem(GameObject go)
    {
        go.GetComponent<Image>().enabled = false;
        go.transform.GetChild(0).GetComponent<Text>().enabled = false;
        go.transform.GetChild(1).GetComponent<Text>().enabled = false;
        go.transform.GetChild(2).GetComponent<Text>().enabled = false;
        go.transform.GetChild(3).GetComponent<Text>().enabled = false;
    }

    IEnumerator IEShowInit()
    {

        // The 0.3-second wait gives the rows time to be created and placed before the first pass.
        yield return new WaitForSeconds(0.3f);

        VCValueChanged();
    }
}
