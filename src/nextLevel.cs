/*
 * Advances to the next level as soon as the object starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class nextLevel : baseGuizi
{
    void Start()
    {
        GameManager.passLevel(GameManager.cur_level+1);
    }

}
