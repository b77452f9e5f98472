/*
 * Appends lines to one debug Text through the static instance that Awake sets; the last Awake
 * wins.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tip : MonoBehaviour
{
    private static Tip instance;
    public Text debug_Text;

    void Awake()
    {
        instance = this;
    }

    public static  void TipMsg(string msg)
    {
        instance.debug_Text.text += msg+"\n";
    }
}
