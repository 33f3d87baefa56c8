/*
 * Runs a rotation puzzle. Pieces start in random quarter turns, and each click turns a piece a
 * quarter clockwise and marks it with its Shadow. AnsClick swaps the selected piece for its answer
 * image when the rotation check passes. onOpen runs once every answer is shown and GetCanOp allows
 * it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ShuPinTu : baseGuizi
{
    public Transform[] btns;
    public Transform[] anss;
    public int selectIndex;
    void OnEnable()
    {
        Init();
    }
    void Init()
    {
        for (int i = 0; i < btns.Length; i++)
        {
            // Range(1, 4) returns 1 to 3, so no piece starts upright, on every enable.
            btns[i].transform.localRotation = Quaternion.Euler(0, 0, UnityEngine.Random.Range(1, 4) * -90);
            btns[i].GetComponent<Shadow>().enabled = false;
        }
    }
    public void BtnClick(int index) 
    {
        btns[selectIndex].GetComponent<Shadow>().enabled = false;
        btns[index].Rotate(new Vector3(0, 0, -90));
        btns[index].GetComponent<Shadow>().enabled = true;
        selectIndex = index;
    }
    public void AnsClick() 
    {
        if (Mathf.Abs(btns[selectIndex].rotation.z * 360) <= 20)
        {
            btns[selectIndex].gameObject.SetActive(false);
            // anss must follow the order of btns, since one index picks both.
            anss[selectIndex].gameObject.SetActive(true);
        }

        for (int i = 0; i < anss.Length; i++)
        {
            if (!anss[i].gameObject.activeSelf) 
            {
                return;
            }
        }
        if (GetCanOp())
        {
            onOpen();
        }
    }
}
