/*
 * Destroys its own GameObject a given number of seconds after ActiveTimer, using Invoke by method
 * name.
 */
using UnityEngine;

public class DelayDestroy : MonoBehaviour {

  public void ActiveTimer(float delay){
    Invoke("DestroySelf",delay);
  }

  private void DestroySelf(){
    Destroy(this.gameObject);
  }

}
