using UnityEngine;
using UnityEngine.UI;

public class InventoryPanel : MonoBehaviour {

  public Text CoinLabel;

  public DetailPanel DetailPanel;

  void OnEnable()
  {
    if (UnitZ.dataManager)
    {
      PlayerInfo playerInfo = UnitZ.dataManager.playerInfo;
      CoinLabel.text = playerInfo.Coins.ToString();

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
      PlayerInfo playerInfo = UnitZ.dataManager.playerInfo;
      CoinLabel.text = playerInfo.Coins.ToString();

    }

  }

}
