using UnityEngine;

/// <summary>
/// Shows successTR or noTR depending on whether the saved state for the "level,scene,index" triple in
/// 条件 is at least 1.
/// </summary>
public class tiaojiansele : MonoBehaviour {
    public string 条件;
    public Transform successTR;
    public Transform noTR;
    private void OnEnable()
    {
        // 条件 must hold at least three comma-separated integers; otherwise Parse or the indexing
        // throws.
        string[] strs = 条件.Split(',');

        int level = int.Parse(strs[0]);
        int scene = int.Parse(strs[1]);
        int index = int.Parse(strs[2]);

        if(SQLManager.GetInstance().GetOverGuiZi(level,scene,index)<1)
        {
            successTR.gameObject.SetActive(false);
            noTR.gameObject.SetActive(true);
        }
        else
        {
            successTR.gameObject.SetActive(true);
            noTR.gameObject.SetActive(false);
        }
    }
}
