/*
 * Fills the global weapon list and persists it as JSON under an obscured preference key. The first
 * run builds it from the inspector array and saves it. Later runs load the saved JSON and copy
 * each saved weapon's content back into the matching inspector entry. Awake publishes the instance
 * statically, and Start then runs InitWeapon.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using CodeStage.AntiCheat.ObscuredTypes;
using LitJson;

public class MyWeaponGM : MonoBehaviour
{

    public static MyWeaponGM _instance;

    [System.Serializable]
    public struct weaponStruct
    {
        public string weaponName;
         public int weaponAtk;
        public List<string> weaponConten;
    }

    public weaponStruct[] myweaponStruct;

    public Text weaponName;
    public Text weponAtk;
    public Text weponConten;

    void Awake()
    {
        // Each Awake overwrites the static reference, so the last awakened instance is the one
        // reachable.
        _instance = this;
    }

    void Start()
    {
        InitWeapon();
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void InitWeapon()
    {
        // A missing or empty saved string counts as no save, so this branch seeds from the
        // inspector array.
        if (ObscuredPrefs.GetString("testaaweapon", string.Empty) == string.Empty)
        {
            // 武器记录
            GameSetting.weapon = new List<MyWeapon>();
            Debug.Log(myweaponStruct.Length);
            for (int i = 0; i < myweaponStruct.Length; i++)
            {


                MyWeapon weapon = new MyWeapon(myweaponStruct[i].weaponName, myweaponStruct[i].weaponAtk, myweaponStruct[i].weaponConten);
                GameSetting.weapon.Add(weapon);

            }

            // Once this is saved, later starts take the load branch, so inspector name and attack
            // edits no longer reach GameSetting.weapon.
            ObscuredPrefs.SetString("testaaweapon", JsonMapper.ToJson(GameSetting.weapon));
        }

        else
        {
           
            string weaponJson = ObscuredPrefs.GetString("testaaweapon");
            GameSetting.weapon = JsonMapper.ToObject<List<MyWeapon>>(weaponJson);

            // Saved entries are matched to editor entries by index; editor entries past the end of
            // the saved list keep their editor content.
            for (int i = 0; i < myweaponStruct.Length && i < GameSetting.weapon.Count; i++)
            {
                    // The saved list is assigned by reference, so the inspector entry and the
                    // loaded weapon share it.
                    myweaponStruct[i].weaponConten = GameSetting.weapon[i].Content;

            }
        }
    }
}
