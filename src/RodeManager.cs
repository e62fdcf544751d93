/*
 * Keeps a pool of road pieces instantiated from random prefabs. Pieces are created inactive at the
 * origin; GetOneRode hands out the first inactive one or makes a new one when all are in use, and
 * the caller is left to position and activate it.
 */
using UnityEngine;
using System.Collections.Generic;
public class RodeManager : MonoBehaviour
{
    public GameObject[] rodePrefabs;
    private List<Rode> activeRodes = new List<Rode>();


    private Rode CreateRode()
    {
        Rode rode = null;
        // Integer Random.Range excludes the upper bound, so every prefab index is valid.
        int id = Random.Range(0, rodePrefabs.Length);
        GameObject rodeObj = GameObject.Instantiate(rodePrefabs[id], Vector3.zero, Quaternion.identity);
        if (rodeObj != null)
        {
            rodeObj.SetActive(false);
            rode = rodeObj.GetComponent<Rode>();

            rodeObj.transform.position = Vector3.zero;
        }
        return rode;
    }
  

    public void CrateRodes(int count)
    {
        Rode rode = null;
        for (int i = 0; i < count; i++)
        {
            rode = CreateRode();
            if (rode != null)
            {
                activeRodes.Add(rode);
            }
        }
    }

    public Rode GetOneRode()
    {
        Rode rode = null;
        for (int i = 0; i < activeRodes.Count; i++)
        {
            // An inactive piece counts as free; reuse takes the first one found.
            if (!activeRodes[i].gameObject.activeSelf)
            {
                rode = activeRodes[i];
                break;
            }
        }
        // Returns null if the new instance lacks a Rode component.
        if (!rode)
        {
            rode = CreateRode();
            if (rode)
            {
                activeRodes.Add(rode);
            }
        }
        return rode;
    }

    public void ClearAllRode()
    {
        // Only empties the list; the instantiated objects stay in the scene.
        activeRodes.Clear();
    }
}
