/*
 * Runs a five-light toggle puzzle whose buttons are named "1" to "5". Clicking button n flips
 * light n and the lights n+2 and n+3, wrapping past 5. Each flip toggles the same-named children
 * under both lightRoot and anRoot. onOpen is called once every lightRoot child is active.
 */
using UnityEngine;

public class g1_s11_clickGame : baseGuizi
{
    public Transform anRoot;
    public Transform lightRoot;
    public Transform btnRoot;
    // Start is called before the first frame update
    void Start()
    {
        for(int i=0;i< btnRoot.childCount;i++)
        {
            NewEventInterface.AddOnEvent(btnRoot.GetChild(i), Click);
        }
    }

    void OnEnable()
    {
        base.OnEnable();
    }

    private void Awake()
    {
        base.Awake();
    }

    void Click(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        changeColor(tr.name);
        // Example: button 4 flips 4, then 6 wraps to 1, then 7 wraps to 2; the highest value
        // reached, 8, wraps to 3, so subtracting 5 is enough.
        int numb = int.Parse(tr.name);
        numb += 2;
        if (numb <= 5)
            changeColor(numb + "");
        else
            changeColor((numb - 5) + "");
        // Adds to the already raised value, so the third light is n+3.
        numb += 1;
        if (numb <= 5)
            changeColor(numb + "");
        else
            changeColor((numb - 5) + "");
        check();
    }

    void changeColor(string name)
    {
        // Finds each name under both roots, so lightRoot and anRoot need children named "1" to
        // "5".
        lightRoot.Find(name).gameObject.SetActive(!lightRoot.Find(name).gameObject.activeSelf);
        anRoot.Find(name).gameObject.SetActive(!anRoot.Find(name).gameObject.activeSelf);
    }

    void check()
    {
        for (int i = 0; i < lightRoot.childCount; i++)
        {
            if (!lightRoot.GetChild(i).gameObject.activeSelf)
                return;
        }
        onOpen();
    }
}
