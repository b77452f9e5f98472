/*
 * Hides its own GameObject when die is called.
 */
using UnityEngine;

public class nueshadie : MonoBehaviour
{
    public void die()
    {
        this.transform.gameObject.SetActive(false);
    }
}
