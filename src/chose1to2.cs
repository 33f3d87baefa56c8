/*
 * On each enable, hides every seleRoot entry and then shows one at random. Integer Random.Range
 * excludes its upper bound, so the index stays in range.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class chose1to2 : baseGuizi
{


    public Transform[] seleRoot;

    void OnEnable()
    {
        base.OnEnable();
        for (int i = 0; i < seleRoot.Length; i++)
        {
            seleRoot[i].gameObject.SetActive(false);
        }
        seleRoot[UnityEngine.Random.Range(0, seleRoot.Length)].gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
