/*
 * Serializable weapon record with a name, an attack value and a list of content strings; the
 * parameterless constructor lets it be rebuilt from JSON.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MyWeapon
{
    private string myName;
    private int atk;

    public MyWeapon()
    {
    }
    /// <summary>
    /// Content keeps the passed list reference, so the caller and this weapon share one list.
    /// </summary>
    public MyWeapon(string name, int mAtk,List<string> mContent)
    {
        this.myName = name;
        this.atk = mAtk;
        this.Content = mContent;
    }

    public List<string> Content
    {
        get;set;
    }
   public string MyName
    {
        get { return this.myName; }
        set { this.myName = value; }
    }
    public int Atk
    {
        get { return this.atk; }
        set { this.atk = value; }
    }
}
