/*
 * Puzzle object that opens itself once every child of btn has its second child active. Each enable
 * resets the black and white groups to their starting look, and the public Check performs the
 * test.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class HuaDongPW : baseGuizi
{
    public Transform btn;
    public Transform[] black;
    public Transform[] white;
    // Use this for initialization
    void Start()
    {

    }
    private void OnEnable()
    {
        base.OnEnable();
        Init();
    }
    /// <summary>
    /// Black entries start with child 0 hidden and child 1 shown, and white entries start the other
    /// way round. Each entry needs at least two children.
    /// </summary>
    void Init(){
        for(int i = 0;i<black.Length;i++)
        {
            black[i].GetChild(0).gameObject.SetActive(false);
            black[i].GetChild(1).gameObject.SetActive(true);
        }
        for (int i = 0; i < white.Length; i++)
        {
            white[i].GetChild(0).gameObject.SetActive(true);
            white[i].GetChild(1).gameObject.SetActive(false);
        }
    }
    private void Awake()
    {
        base.Awake();
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        Debug.Log(11);
    }
    public  void Check()
    {
        bool allOn = true;
        // With no children under btn the loop never runs, so allOn stays true and the open path is
        // taken.
        for(int i = 0;i<btn.childCount;i++)
        {
            if(!btn.GetChild(i).GetChild(1).gameObject.activeSelf)
            {
                allOn = false;
            }
        }
        if(allOn)
        {
            // onOpen runs only when GetCanOp allows it, but the success log prints either way.
            if(GetCanOp())
             onOpen();
            Debug.Log("PWsuccess");
        }
    }
}
