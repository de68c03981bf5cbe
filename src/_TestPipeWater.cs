/*
 * Spawns water elements from up to three pipes once StartWater launches one coroutine per pipe.
 * Each coroutine waits timeTo seconds per loop and spawns only while its pipe is on and not
 * broken. Spawned elements become children of this object and start moving at once.
 * DestroyAllWater removes every child and resets the sorting counter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class _TestPipeWater : MonoBehaviour
{
    public GameObject prefab;
    public GameObject prefab2;
    public GameObject prefab3;
    public int order1 = -7;
    public int order2 = -7;

    public Vector3 pos;
    public Vector3 pos2;
    public Vector3 pos3;

    public float timeTo;

    public bool waterPipe1On;
    public bool waterPipe2On;
    public bool waterPipe3On;

    public bool waterPipe1Broken;
    public bool waterPipe2Broken;
    public bool waterPipe3Broken;

    // Start is called before the first frame update
    void Start()
    {
    }

    public void StartWater()
    {
        StartCoroutine("InstantiatleWaterElement");
        StartCoroutine("InstantiatleWaterElement2");
        StartCoroutine("InstantiatleWaterElement3");
    }
    /// <summary>
    /// The pipe flags are read on every tick, so switching a pipe off pauses its spawning without
    /// ending the loop.
    /// </summary>
    IEnumerator InstantiatleWaterElement()
    {
        while (true)
        {
            yield return new WaitForSeconds(timeTo);
            if(waterPipe1On && !waterPipe1Broken)
            {
                GameObject tmp = Instantiate(prefab, pos, Quaternion.Euler(0, 0, 0));

                // All three pipes draw from the shared order1 counter, so each new element sorts
                // behind every earlier one: -7, then -8, -9, and so on.
                tmp.GetComponent<SpriteRenderer>().sortingOrder = order1;

                tmp.transform.SetParent(transform);
                tmp.GetComponent<MovePipeWater>().StartMoving();
                order1--;
            }
        }
    }

    IEnumerator InstantiatleWaterElement2()
    {
        while (true)
        {
            yield return new WaitForSeconds(timeTo);
            if (waterPipe2On && !waterPipe2Broken)
            {
                GameObject tmp = Instantiate(prefab2, pos2, Quaternion.Euler(0, 0, 0));

                tmp.GetComponent<SpriteRenderer>().sortingOrder = order1;

                tmp.transform.SetParent(transform);
                tmp.GetComponent<MovePipeWater>().StartMoving();
                order1--;
            }
        }
    }

    IEnumerator InstantiatleWaterElement3()
    {
        while (true)
        {
            yield return new WaitForSeconds(timeTo);
            if (waterPipe3On && !waterPipe3Broken)
            {
                GameObject tmp = Instantiate(prefab3, pos3, Quaternion.Euler(0, 0, 0));

                tmp.GetComponent<SpriteRenderer>().sortingOrder = order1;

                tmp.transform.SetParent(transform);
                tmp.GetComponent<MovePipeWater>().StartMoving();
                order1--;
            }
        }
    }


    public void DestroyAllWater()
    {
        int i = 0;
        // Restores the starting order so the next run begins at -7 again.
        order1 = -7;
        // Children are copied into an array first, so the destruction does not change the
        // transform while it is being enumerated.
        GameObject[] tmp = new GameObject[transform.childCount];

        foreach (Transform child in transform)
        {
            tmp[i] = child.gameObject;
            i += 1;
        }


        foreach (GameObject item in tmp)
        {
            DestroyImmediate(item.gameObject);
        }
    }

}
