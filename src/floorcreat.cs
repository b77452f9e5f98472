using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class floorcreat : MonoBehaviour
{
    public static List<GameObject> enmylist = new List<GameObject>();  //每块地上的东西
    public static List<GameObject> floorlist = new List<GameObject>();  //前面的地
    public static List<GameObject> movelist = new List<GameObject>();  //每步要走到的地
    public static float a;  //飞行抛物线
    public static int num_floor;
    public static int num_creat;
    public static int current_num_creat;
    public static int num_creatboss;
    public static int num_creatfloor2add;
    public static int num_creatfloor2chushi;
}
