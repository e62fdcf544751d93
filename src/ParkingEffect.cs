/*
 * Plays a "Show" animator trigger on request, doing nothing if no Animator is attached.
 */
using UnityEngine;
public class ParkingEffect : MonoBehaviour
{
    Animator animator;

    private void Awake()
    {
        animator = GetComponent<Animator>();
    }

    public void ShowEffect()
    {
        if (animator)
        {
            animator.SetTrigger("Show");
        }
    }
}
