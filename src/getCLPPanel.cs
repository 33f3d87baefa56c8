/*
 * Shows the child of itemRoot whose name is passed to show.
 */
using UnityEngine;

public class getCLPPanel : MonoBehaviour
{
    public Transform itemRoot;
    void Start()
    {
        
    }

    public void show(string clpName)
    {
        itemRoot.Find(clpName).gameObject.SetActive(true);
        
    }

    void Update()
    {
        
    }
}
