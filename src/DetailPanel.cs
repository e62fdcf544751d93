/*
 * Shows one car's name, speed, price and reward, plus either an unlock or a use button. SetId must
 * be called before the panel is activated, because OnEnable reads the id to fill labels and icon.
 * InventoryPanel.OnItemClicked calls them in that order. While enabled, the panel listens for
 * UnLockCar and rereads its car, so the buttons swap after a purchase.
 */
using UnityEngine;
using UnityEngine.UI;

public class DetailPanel : MonoBehaviour {

  public GameObject BtnUse;

  public GameObject BtnUnLock;

  public Text CoinLabel;

  public Text NameLabel;

  public Text SpeedLabel;

  public Text PriceLabel;

  public Image CarIcon;

  public RectTransform PanelRect;

  private CarInfo carInfo;

  private int carId;

	public void SetId(int id){
	  carId = id;
	}

	void OnEnable()
	{

	  if (UnitZ.dataManager != null)
	  {
	    carInfo = UnitZ.dataManager.GetCarInfoById(carId);

	    if (carInfo != null)
	    {
	      CoinLabel.text = carInfo.Reward.ToString();
	      NameLabel.text = carInfo.Name;
	      SpeedLabel.text = carInfo.Speed.ToString();
	      PriceLabel.text = carInfo.Price.ToString();

	      UpdatePanel();

	    }else{

	      Debuger.LogError("没有找到汽车的数据 id = " + carId);

	    }

	  }

	  if (UnitZ.carManager != null)
	  {
	    CarIcon.sprite = UnitZ.carManager.GetCarIconById(carId);
	  }


	  // Paired with the removal in OnDisable, so only a visible panel reacts to unlocks.
	  NotificationCenter.GetInstance().RegisterObserver("UnLockCar",OnNotificationHandler);
	}

	void OnDisable(){
    NotificationCenter.GetInstance().RemoveObserver("UnLockCar",OnNotificationHandler);
	}

	private void OnNotificationHandler(NotifyEvent notifyEvent){
    // Any UnLockCar event refreshes this panel, whatever car id the event carries.
    if (notifyEvent.Type == "UnLockCar" && UnitZ.dataManager != null)
    {

      carInfo = UnitZ.dataManager.GetCarInfoById(carId);

      UpdatePanel();

    }
	}

	/// <summary>
	/// btnId comes from the button wiring: 0 unlocks, 1 selects the car, 2 closes. Selecting only
	/// sets playerInfo.CarId in memory.
	/// </summary>
	public void OnBtnClicked(int btnId){
	  if (btnId == 0)
	  {
	    Debuger.Log("解锁汽车");
	    if (UnitZ.dataManager != null)
	    {
	      UnitZ.dataManager.UnLockCar(carId);
	    }

	  }
	  else if(btnId == 1){
	    //使用
	    Debuger.Log("使用汽车");
	    if (UnitZ.dataManager != null)
	    {
	      UnitZ.dataManager.playerInfo.CarId = carId;
	    }

	  }else if(btnId == 2){
	    //关闭
	    this.gameObject.SetActive(false);
	  }
	  
	}

	private void UpdatePanel(){
    // State 0 means locked, and any other value shows the use button.
    if (carInfo.State == 0)
    {
      BtnUnLock.SetActive(true);
      BtnUse.SetActive(false);
    }
    else
    {
      BtnUnLock.SetActive(false);
      BtnUse.SetActive(true);
    }

	}

}
