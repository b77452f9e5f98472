/*
 * A follow camera sits above and behind the player each frame, with DOTween animations for a short
 * field-of-view push on combos and a raised height while flying. saveMyCameraParameter and
 * loadMyCameraParameter store and restore the height and field of view, and the two kill methods
 * stop the two tweens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class cameracontrol : MonoBehaviour
{
    public static cameracontrol _instance;
    public bool isguzhen;  //鬼针草模式 摄像机是60度的俯视
    public float y = 5;  //摄像机比玩家高多少
    public float z = -8;  //摄像机在玩家后面多远
    public float view = 60;  //视野
    public Tweener mycameratweenerview2;  //连击时候视野的动画
    private Tweener mycameratweener;  //飞行时候摄像机拉高的动画
    private float savey, saveview;

    void Awake()
    {
        _instance = this;
    }

    void Update()
    {
        //摄像机跟着玩家
        Vector3 pos = playercontrol._instance.transform.position;
        // With the defaults y 5 and z -8, a player at (1, 0, 10) puts the camera at (1, 5, 2)
        // pitched 20°, or at (1, 10, 2) pitched 60° in this mode.
        if (isguzhen)
        {
            transform.position = new Vector3(pos.x, pos.y + 2 * y, pos.z + z);
            transform.eulerAngles = new Vector3(60, 0, 0);
        }
        else
        {
            transform.position = new Vector3(pos.x, pos.y + y, pos.z + z);
            transform.eulerAngles = new Vector3(20, 0, 0);
        }
    }

    /// <summary>
    /// 换场景时候视野回到原来的
    /// </summary>
    public void ChangerCamera()
    {
        cameramovedoKill2();
        GetComponent<Camera>().fieldOfView = view;
    }

    /// <summary>
    /// 连击时候镜头推一下
    /// </summary>
    public void MyCameraMove()
    {
        GetComponent<Camera>().fieldOfView = view - 2;
        // Field of view drops 2 below view, then eases back over 0.3 s: from 58 to 60 with the
        // default.
        mycameratweenerview2 = DOTween.To(() => GetComponent<Camera>().fieldOfView, x => GetComponent<Camera>().fieldOfView = x, view, 0.3f);
    }

    /// <summary>
    /// 飞行时候摄像机拉高
    /// </summary>
    public void PlayerFlyCamera()
    {
        // The end height y + 8 is fixed at the call; the tween keeps writing y for one second
        // unless cameramovedoKill stops it.
        mycameratweener = DOTween.To(() => y, x => y = x, y + 8, 1);
    }

    public void saveMyCameraParameter()
    {
        savey = y;
        saveview = GetComponent<Camera>().fieldOfView;
    }

    public void loadMyCameraParameter()
    {
        y = savey;
        GetComponent<Camera>().fieldOfView = saveview;
    }

    public void cameramovedoKill()
    {
        mycameratweener.Kill();
    }

    public void cameramovedoKill2()
    {
        mycameratweenerview2.Kill();
    }
}
