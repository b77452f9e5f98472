using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class cameracontrol : MonoBehaviour
{
    public static cameracontrol _instance;
    public bool isguzhen;  //固定镜头
    public float y;
    public Tweener mycameratweenerview2;

    void Awake()
    {
        _instance = this;
    }

    public void ChangerCamera()
    {
    }

    public void MyCameraMove()
    {
    }

    public void PlayerFlyCamera()
    {
    }

    public void saveMyCameraParameter()
    {
    }

    public void loadMyCameraParameter()
    {
    }

    public void cameramovedoKill()
    {
    }

    public void cameramovedoKill2()
    {
    }
}
