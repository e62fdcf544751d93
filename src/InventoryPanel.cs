/*
 * Car inventory screen that shows the player's coins, kept current through UpdateCoin
 * notifications while enabled. Clicking an item gives the car id to the detail panel before
 * activating it, because the detail panel reads the id in its own OnEnable.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryPanel : MonoBehaviour {

  public Text CoinLabel;

  public DetailPanel DetailPanel;

  void OnEnable()
  {
    if (UnitZ.dataManager)
    {
      CoinLabel.text = UnitZ.dataManager.playerInfo.Coins.ToString();

    }

    NotificationCenter.GetInstance().RegisterObserver("UpdateCoin", OnNotificationHandler);


  }

  void OnDisable(){

    NotificationCenter.GetInstance().RemoveObserver("UpdateCoin", OnNotificationHandler);


  }

  public void OnItemClicked(int id){
    DetailPanel.SetId(id);
    DetailPanel.gameObject.SetActive(true);
  }

  private void OnNotificationHandler(NotifyEvent notifyEvent){

    if (notifyEvent.Type == "UpdateCoin")
    {
      CoinLabel.text = UnitZ.dataManager.playerInfo.Coins.ToString();

    }

  }

}
