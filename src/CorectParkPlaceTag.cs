/*
 * Restarts the arrow animation each time the object is enabled.
 */
using UnityEngine;

//正确停车位箭头动画
public class CorectParkPlaceTag : MonoBehaviour
{
    public Animation anim;

    private void OnEnable()
    {
        anim.Play();
    }
}
