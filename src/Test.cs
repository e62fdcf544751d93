/*
 * Plays or stops one particle system by button id: 0 plays, 1 stops.
 */
using UnityEngine;

public class Test : MonoBehaviour
{
    public ParticleSystem ppp;

    public void OnBtnClicked(int id)
    {
        if (id == 0)
        {
            ppp.Play();
        }
        if (id == 1)
        {
            ppp.Stop();
        }
    }
}
