/*
 * On each enable, loads level through GameManager, then calls onOpen.
 */
using UnityEngine;

public class GoScene : baseGuizi
{
    public int level=1;
    private void OnEnable()
    {
        base.OnEnable();
        GameManager.GetInstance().loadLevel(level);
        onOpen();
    }
}
