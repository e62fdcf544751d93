/*
 * Shows one car's locked or unlocked look in a list, based on its stored State, and sets its icon
 * from the car manager. While enabled, it listens for the UnLockCar notification and refreshes
 * itself when the notified CarId matches its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarItem : MonoBehaviour
{
    //未解锁部分
    public GameObject LockPart;

    //已解锁部分
    public GameObject UnLockPart;

    //车的ID
    public int CarId;

    //当前已选择车的图标
    public Image CarIcon;

    //当前已选择车的名字文本
    public Text CarName;

    CarInfo carInfo;

    private void OnEnable()
    {
        if (UnitZ.dataManager)
        {
            carInfo = UnitZ.dataManager.GetCarInfoById(CarId);
            if (carInfo != null)
            {
                UpdateState();
            }
        }

        if (UnitZ.carManager)
        {
            CarIcon.sprite = UnitZ.carManager.GetCarIconById(CarId);
        }

        NotificationCenter.GetInstance().RegisterObserver("UnLockCar", OnNotificationHandler);
    }

    private void OnDisable()
    {
        NotificationCenter.GetInstance().RemoveObserver("UnLockCar", OnNotificationHandler);
    }


    void OnNotificationHandler(NotifyEvent notifyEvent)
    {
        if (notifyEvent.Type == "UnLockCar")
        {
            // Params["CarId"] must hold a boxed int, or this cast throws.
            int CarId = (int)notifyEvent.Params["CarId"];
            if (CarId == this.CarId)
            {
                if (UnitZ.dataManager)
                {
                    carInfo = UnitZ.dataManager.GetCarInfoById(CarId);
                    UpdateState();
                }
            }
        }
    }

    void UpdateState()
    {
        // State 0 shows the lock part; any other value shows the unlocked part.
        if (carInfo.State == 0)
        {
            LockPart.SetActive(true);
            UnLockPart.SetActive(false);
        }

        else
        {
            LockPart.SetActive(false);
            UnLockPart.SetActive(true);
        }
    }
}
