/*
 * Spins each razor rigidbody about z while the element is in use, as set through StartUse and
 * StopUse.
 */
using UnityEngine;

public class RotatingBlade : MonoBehaviour, IMapElement
{
    public Collider[] razorsColliders;
    public Rigidbody[] razorsRb;

    public float rotationSpeed;

    bool isUsed;

    public bool IsUsed()
    {
        return isUsed;
    }

    public void StartUse()
    { 
        isUsed = true;
    }

    public void StopUse()
    { 
        isUsed = false;
    }

    void Awake()
    {
        // Every pair of razor colliders, including each with itself, stops colliding, so the
        // blades never push against one another.
        for (int i = 0; i < razorsColliders.Length; i++)
        {
            for (int j = 0; j < razorsColliders.Length; j++)
            {
                Physics.IgnoreCollision(razorsColliders[i], razorsColliders[j], true);
            }
        }
    }

    void FixedUpdate()
    {
        if (isUsed)
        {
            for (int i = 0; i < razorsRb.Length; i++)
            {
                // Advances by rotationSpeed degrees per second: 90 at a 0.02 step adds 1.8
                // degrees; rebuilding from z alone zeroes x and y.
                float z = razorsRb[i].rotation.eulerAngles.z + (rotationSpeed * Time.fixedDeltaTime);

                razorsRb[i].MoveRotation(Quaternion.Euler(0, 0, z));
            }
        }
    }
}
