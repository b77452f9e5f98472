/*
 * Calls mSetLianjinum(0) when huibuhuiduan is true, the player isn't invincible and Player1Skill
 * returns false.
 */
using UnityEngine;

public class lianjiUI : MonoBehaviour
{
    public static bool huibuhuiduan;

    public void Lianjishuguilin()
    {
        if (huibuhuiduan && !playercontrol._instance.isinvincible && !playercontrol._instance.Player1Skill())
        {
            playercontrol._instance.mSetLianjinum(0);
        }
    }
}
