using UnityEngine;
using UnityEngine.UI;

public class LevelPanel : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

	public void OnCloseBtnClicked(){

	  this.gameObject.SetActive(false);

	}

}
