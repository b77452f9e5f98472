/*
 * Two static lists, shared across instances and scene loads; this class never fills them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class creatfloor2 : MonoBehaviour
{
    public static List<Vector3> floorposition = new List<Vector3>();
    public static List<GameObject> enmylist = new List<GameObject>();
}
