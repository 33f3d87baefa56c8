using UnityEngine;
using DG.Tweening;

public class GetZLPItem : baseGuizi
{
    public string clpName;
    void Start()
    {
        GameManager.GetInstance().showCLP(clpName);
        onOpen();
    }

    private void OnEnable()
    {
        base.OnEnable();
    }
    private void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// Records clpName in a comma-separated list in PlayerPrefs and returns false if already
    /// present; each stored name is compared whole.
    /// </summary>
    bool regestKey()
    {
        string str = PlayerPrefs.GetString("allclpItems", "");
        if (System.Array.IndexOf(str.Split(','), clpName) >= 0)
        {
            return false;
        }
        if(str == "")
        {
            str = clpName;
        }
        else
        {
            str = str + "," + clpName;
        }

        PlayerPrefs.SetString("allclpItems", str);
        return true;

    }



}
