using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CamFollow : MonoBehaviour
{
    public static CamFollow _instance;
    public float distance = 17;

    void Awake()
    {
        _instance = this;
    }
}
