/*
 * Hands out road objects from a pool keyed by prefab name: parking-place markers, no-park items,
 * roadside items and cars. An inactive copy is reused when one exists; otherwise a new one is
 * instantiated. Pooled objects come back inactive; callers place and activate them, and
 * deactivating an object returns it to the pool. Car-by-id and police-car requests instantiate
 * fresh copies outside the pool. Random car materials and icons by id are also supplied here.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class CarManager : MonoBehaviour
{
    public GameObject[] carPrefabs;

    public GameObject policeCarPrefab;


    public GameObject[] rodeItems;

    public GameObject[] noParkItems; //禁止停车的去

    public GameObject corectParkPlace; //需要停的位置

    public Material[] carMaterials;

    //车的图标列表
    public Sprite[] CarIcons;

    /// <summary>
    /// Maps a prefab's name to every instance made from it, active or not. Prefabs sharing a name
    /// share one list.
    /// </summary>
    Dictionary<string, List<GameObject>> objPool = new Dictionary<string, List<GameObject>>();

    //获取停车位置
    public GameObject GetCorectParkPlace()
    {
        string key = corectParkPlace.name;

        GameObject g = null;

        if (objPool.ContainsKey(key))
        {
            if (objPool[key].Count > 0)
            {

                // Takes the first inactive instance in list order; active instances are in use and
                // are skipped.
                for (int j = 0; j < objPool[key].Count; j++)
                {
                    if (!objPool[key][j].activeSelf)
                    {
                        g = objPool[key][j];
                        break;
                    }
                }
            }
        }
        else
        {
            objPool.Add(key, new List<GameObject>());
        }

        // When none is free, a new copy is made at the origin and kept inactive so the caller can
        // position it before showing it. The list then grows by one.
        if (!g)
        {
            g = Instantiate(corectParkPlace, Vector3.zero, Quaternion.identity);
            g.SetActive(false);
            objPool[key].Add(g);
        }

        return g;
    }

    //获取禁停车位置
    public GameObject GetRandomNoParkItem()
    {
        int count = noParkItems.Length;
        if (count <= 0)
        {
            return null;
        }
        // Each no-park prefab is equally likely; the pool lookup then uses the chosen prefab's
        // name.
        int itemIndex = Random.Range(0, count);

        GameObject go = noParkItems[itemIndex];

        string key = go.name;

        GameObject g = null;

        if (objPool.ContainsKey(key))
        {
            if (objPool[key].Count > 0)
            {

                for (int j = 0; j < objPool[key].Count; j++)
                {
                    if (!objPool[key][j].activeSelf)
                    {
                        g = objPool[key][j];
                        break;
                    }
                }
            }
        }
        else
        {
            objPool.Add(key, new List<GameObject>());
        }

        if (!g)
        {
            g = Instantiate(go, Vector3.zero, Quaternion.identity);
            g.SetActive(false);
            objPool[key].Add(g);
        }

        return g;
    }

    public GameObject GetRandomItem()
    {
        int count = rodeItems.Length;
        if (count <= 0)
        {
            return null;
        }
        int itemIndex = Random.Range(0, count);

        GameObject go = rodeItems[itemIndex];

        string key = go.name;

        GameObject g = null;

        if (objPool.ContainsKey(key))
        {
            if (objPool[key].Count > 0)
            {

                for (int j = 0; j < objPool[key].Count; j++)
                {
                    if (!objPool[key][j].activeSelf)
                    {
                        g = objPool[key][j];
                        break;
                    }
                }
            }
        }
        else
        {
            objPool.Add(key, new List<GameObject>());
        }

        if (!g)
        {
            g = Instantiate(go, Vector3.zero, Quaternion.identity);
            g.SetActive(false);
            objPool[key].Add(g);
        }

        return g;
    }

    public GameObject GetRandomCar()
    {
        int count = carPrefabs.Length;
        if (count <= 0)
        {
            return null;
        }
        int itemIndex = Random.Range(0, count);

        GameObject go = carPrefabs[itemIndex];

        string key = go.name;

        GameObject g = null;

        // Follows the same reuse rule as the other getters, with the key check folded into one
        // condition.
        if (objPool.ContainsKey(key) && objPool[key].Count > 0)
        {
            for (int j = 0; j < objPool[key].Count; j++)
            {
                if (!objPool[key][j].activeSelf)
                {
                    g = objPool[key][j];
                    break;
                }
            }
        }

        if (!objPool.ContainsKey(key))
        {
            objPool.Add(key, new List<GameObject>());
        }

        if (!g)
        {
            g = Instantiate(go, Vector3.zero, Quaternion.identity);
            g.SetActive(false);
            objPool[key].Add(g);
        }

        return g;
    }

    public Material GetRandomMaterial()
    {
        int count = carMaterials.Length;
        if (count <= 0)
        {
            return null;
        }

        // Picks an index from 0 to count - 1.
        int index = Random.Range(0, count);

        return carMaterials[index];

    }

    public CarController GetCarById(int id)
    {
        // id indexes carPrefabs directly, so car ids follow the array order. An out-of-range id
        // gives null.
        if (id < 0 || id >= carPrefabs.Length)
        {
            return null;
        }

        var go = Instantiate(carPrefabs[id]);

        if (go)
        {
            return go.GetComponent<CarController>();
        }

        return null;
    }

    public GameObject GetPoliceCar()
    {
        // Not pooled: every call adds a new police car at the origin.
        return Instantiate(policeCarPrefab, Vector3.zero, Quaternion.identity);
    }


    //获取车的图标
    public Sprite GetCarIconById(int id)
    {
        // Icons are looked up by the same id order as cars; an out-of-range id gives null.
        if (id < 0 || id >= CarIcons.Length)
        {
            return null;
        }

        return CarIcons[id];
    }

    //清空对象池
    public void ClearPool()
    {
        // Only forgets the instances: they stay in the scene, and later requests instantiate fresh
        // copies.
        objPool.Clear();
    }
}
