/*
 * Keeps this camera's x and y and sets its z to the player's minus distance, so with 17 a player
 * at z 40 puts it at z 23.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CamFollow : MonoBehaviour
{
    public static CamFollow _instance;
    public float distance = 17;  //摄像机在玩家后面多远

    void Awake()
    {
        _instance = this;
    }

    void Update()
    {
        //只跟随z轴
        transform.position = new Vector3(transform.position.x, transform.position.y, playercontrol._instance.transform.position.z - distance);
    }
}
