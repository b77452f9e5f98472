/*
 * Shows and hides a shared description panel for three level buttons, with the matching sub-panel
 * on and the other two off. Each press also closes the shop through Uimanager. Each button has a
 * press counter that the other two reset, so a second press in a row of the same button hides the
 * panel, while switching buttons keeps it open.
 */
using UnityEngine;

public class levelButton : MonoBehaviour
{
    public static levelButton _instance;
    public GameObject leveldescribe;
    public GameObject BloodlevelDes;
    public GameObject AcrosslevelDes;
    public GameObject ShieldlevelDes;

    /// <summary>
    /// Counters go 0, 1, 2 and reset at 2. Example: Blood, Blood hides the panel, but Blood,
    /// Across, Blood shows it each time, since Across zeroes Bloodbtnnum.
    /// </summary>
    int Bloodbtnnum = 0;
    int Acrossbtnnum = 0;
    int Shieldbtnnum = 0;
    void Awake()
    {
        _instance = this;
    }
    public void mOnMouseDown()
    {
        Uimanager._instance.CloseShop();
    }
    public void mOnMouseExit()
    {
        leveldescribe.SetActive(false);
    }
    public void mBloodDescribe()
    {
        Acrossbtnnum = 0;
        Shieldbtnnum = 0;
        Bloodbtnnum++;
        if (Bloodbtnnum == 2)
        {
           
            leveldescribe.SetActive(false);
            Bloodbtnnum = 0;
        }
        else
        {
            leveldescribe.SetActive(true);
        }
       
        // The sub-panel is chosen even when the outer panel was just hidden, so the next open
        // shows the last chosen description.
        BloodlevelDes.SetActive(true);
        AcrosslevelDes.SetActive(false);
        ShieldlevelDes.SetActive(false);
        // Every description press therefore also closes the shop through the static Uimanager
        // instance.
        mOnMouseDown();
    }
    public void mCrossDescribe()
    {
        Bloodbtnnum = 0;
        Shieldbtnnum = 0;
        Acrossbtnnum++;
        if (Acrossbtnnum == 2)
        {
           
            leveldescribe.SetActive(false);
            Acrossbtnnum = 0;
        }
        else
        {
            leveldescribe.SetActive(true);
        }
        
        BloodlevelDes.SetActive(false);
        AcrosslevelDes.SetActive(true);
        ShieldlevelDes.SetActive(false);
        mOnMouseDown();
    }

    public void mWudiDescribe()
    {
        Acrossbtnnum = 0;
        Bloodbtnnum = 0;
        Shieldbtnnum++;
        if (Shieldbtnnum == 2)
        {
           
            leveldescribe.SetActive(false);
            Shieldbtnnum = 0;
        }
        else
        {
            leveldescribe.SetActive(true);
        }
        
        BloodlevelDes.SetActive(false);
        AcrosslevelDes.SetActive(false);
        ShieldlevelDes.SetActive(true);
        mOnMouseDown();
    }

}
