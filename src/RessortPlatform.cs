/*
 * Starts the linked Ressort when a collision comes from an object on a layer in playerMask.
 */
using UnityEngine;

public class RessortPlatform : MonoBehaviour
{
    public Ressort ressortRoot;
    public LayerMask playerMask;

    void OnCollisionEnter(Collision other)
    {
        if (playerMask == (playerMask | (1 << other.gameObject.layer)))
        {
            ressortRoot.ActivateSpring();
        }
    }   
}
