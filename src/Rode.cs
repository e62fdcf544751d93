/*
 * Runs one road segment in an endless chain. When a Car enters its trigger, it activates the next
 * segment from the road manager RodeLength ahead and fills that segment's parking slots. Two
 * seconds after the car leaves, it clears its slots and deactivates itself so the manager can
 * reuse it. Filling puts one target item, usually the correct parking place, in a random slot and
 * pooled roadside items in all the others. On entry, the game controller is also told which
 * segment is current.
 */
using UnityEngine;

public class Rode : MonoBehaviour
{
    public Transform ParkingPlace;

    public int RodeIndex;

    public int RodeLength = 200;

    public Transform ParkArrow;
    ParkPlace[] parkPlaceList;

    bool isCreateRode = false;

    void Awake()
    {
        // Slots are collected once in Awake, so ParkPlace children added later are not used.
        parkPlaceList = GetComponentsInChildren<ParkPlace>();
    }

    void OnEnable()
    {
        // Runs again each time this segment is reactivated, hiding the tutorial arrow until
        // CreateSideItems shows it.
        ParkArrow.position = Vector3.zero;
        ParkArrow.gameObject.SetActive(false);
    }
    //创建旁停路边的物体
    public void CreateSideItems()
    {
        // Both indices range over all slots and may coincide; when they do, CreateIndex is always
        // the parking slot.
        int ParkingIndex = Random.Range(0, parkPlaceList.Length);
        int NoParkPlaceIndex = Random.Range(0, parkPlaceList.Length);

        //创建概率
        int CreateIndex = Random.Range(0, 10) < 9 ? ParkingIndex : NoParkPlaceIndex;

        // Random.Range(0, 10) gives 0 to 9, so 9 of 10 draws keep the parking slot. Levels 0 to 2
        // always get it.
        if (UnitZ.dataManager != null && UnitZ.dataManager.playerInfo != null && UnitZ.dataManager.playerInfo.CurLevelId < 3)
        {
            CreateIndex = ParkingIndex;
        }

        for (int i = 0; i < parkPlaceList.Length; i++)
        {
            parkPlaceList[i].gameObject.SetActive(true);
            if (i == CreateIndex)
            {
                ParkingPlace = parkPlaceList[i].transform;

                GameObject prefabItem;

                //创建禁停位物体或者需要停靠的位置
                if (CreateIndex != ParkingIndex)
                {
                    // Reached only when the no-park draw won and differs from the parking index.
                    prefabItem = UnitZ.carManager.GetRandomNoParkItem();
                }
                else
                {
                    prefabItem = UnitZ.carManager.GetCorectParkPlace();
                    // On level 0, the arrow goes to the slot's z position, and a slot at negative
                    // x mirrors the arrow with x scale -1.
                    if (UnitZ.dataManager != null && UnitZ.dataManager.playerInfo != null && UnitZ.dataManager.playerInfo.CurLevelId == 0)
                    {
                        ParkArrow.gameObject.SetActive(true);
                        ParkArrow.position = new Vector3(0, 0, parkPlaceList[i].transform.position.z);
                        ParkArrow.localScale =  parkPlaceList[i].transform.position.x < 0 ? new Vector3(-1, 1, 1) : Vector3.one;
                    }
                }
                // Pooled items come back inactive, so each is parented to the slot and moved to
                // its origin before being shown.
                if (prefabItem)
                {
                    prefabItem.transform.parent = parkPlaceList[i].transform;
                    prefabItem.transform.localPosition = Vector3.zero;
                    prefabItem.SetActive(true);
                }
            }
            else
            {
                //创建路边物体
                if (UnitZ.carManager)
                {
                    GameObject prefabItem = UnitZ.carManager.GetRandomItem();
                    Material m = UnitZ.carManager.GetRandomMaterial();
                    if (prefabItem)
                    {
                        // Roadside prefabs are expected to carry a ParkedCar component, whose
                        // renderer takes the random material.
                        ParkedCar parkedCar = prefabItem.GetComponent<ParkedCar>();
                        if (m)
                            parkedCar.meshRenderer.material = m;
                        prefabItem.transform.parent = parkPlaceList[i].transform;
                        // Random.Range(0, 10) <= 5 holds for 6 of the 10 values and flips the item
                        // along z. The yaw is 0 to 4 whole degrees.
                        prefabItem.transform.localScale = new Vector3(1, 1, Random.Range(0, 10) <= 5 ? -1 : 1);
                        prefabItem.transform.rotation = Quaternion.Euler(0, Random.Range(0, 5), 0);
                        prefabItem.transform.localPosition = Vector3.zero;
                        prefabItem.SetActive(true);
                    }
                }
            }
        }
    }


    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Car"))
        {
            Debuger.Log("Car is in");

            // isCreateRode makes the next segment spawn only once per pass, however many Car
            // colliders enter.
            if (!isCreateRode && UnitZ.rodeManager != null)
            {
                isCreateRode = true;
                Rode r = UnitZ.rodeManager.GetOneRode();
                r.gameObject.SetActive(true);
                // Places the next segment RodeLength units ahead along +z (200 by default).
                r.transform.position = transform.position + Vector3.forward * RodeLength;
                r.CreateSideItems();
                //记录当前路面
                if (UnitZ.gameManager != null && UnitZ.gameManager.gameController != null)
                {
                    UnitZ.gameManager.gameController.curRode = this;
                }

            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Car"))
        {
            // DestroyRode runs two seconds later, even if a Car enters again in the meantime.
            Invoke("DestroyRode", 2);
        }
    }

    void DestroyRode()
    {
        Debuger.Log("Car is exit");

        if (UnitZ.gameManager != null && UnitZ.gameManager.gameController != null)
        {
            // After game over, the segment and its items are left in place, and isCreateRode stays
            // set.
            if (UnitZ.gameManager.gameController.isGameOver)
            {
                return;
            }
        }
        isCreateRode = false;

        for (int i = 0; i < parkPlaceList.Length; i++)
        {
            for (int j = 0; j < parkPlaceList[i].transform.childCount; j++)
            {
                // Deactivating hands the slot items back to CarManager's pool. DetachChildren then
                // moves them to the scene root, so this segment's own deactivation and reuse leave
                // them alone.
                parkPlaceList[i].transform.GetChild(j).gameObject.SetActive(false);
            }

            parkPlaceList[i].transform.DetachChildren();
        }
      
        gameObject.SetActive(false);
    }
}
