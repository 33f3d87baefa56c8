/*
 * Receives MoveScene messages and slides the cached View/Content child to the given local x over
 * one second.
 */
using DG.Tweening;
using UnityEngine;

public class MoveSceneC : MonoBehaviour
{

    private Transform content;
    void Start()
    {
        content = transform.Find("View/Content");
    }
    public void MoveScene(float xpos) 
    {
        content.DOLocalMoveX(xpos, 1);   
    }
    

}
