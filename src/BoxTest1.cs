/*
 * Writes a fixed log message each time this component or its object gets disabled.
 */
using UnityEngine;

public class BoxTest1 : MonoBehaviour {
	void OnDisable(){
		Debug.Log("BoxTest1");
	}
}
