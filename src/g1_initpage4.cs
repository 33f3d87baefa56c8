/*
 * On every enable, shows child "2" and hides child "1" if useItemName has been placed in this
 * level and scene, and does the reverse otherwise. An empty name leaves both children as they are.
 */
using UnityEngine;
using DG.Tweening;

public class g1_initpage4 : baseGuizi
{
    public string useItemName;
    void OnEnable()
    {
        if(useItemName == "")
        {
            return;
        }
        if(SQLManager.GetInstance().GetPutItemState(useItemName,LevelInGame,sceneInGame))
		{
            transform.Find("1").gameObject.SetActive(false);
			transform.Find("2").gameObject.SetActive(true);
		}
		else
		{
			transform.Find("1").gameObject.SetActive(true);
			transform.Find("2").gameObject.SetActive(false);
		}
    }

    void Update()
    {
        
    }
}
