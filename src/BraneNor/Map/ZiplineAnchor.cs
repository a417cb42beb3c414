/*
 * Serializable record for one zipline anchor: its transform, rigidbody, collider, local position,
 * rotation, previous and next links, and end flag.
 */
using UnityEngine;

namespace BraneNor.Map
{
    [System.Serializable]
    public class ZiplineAnchor
    {
        public Transform t;
        public Rigidbody rb;

        public ZiplineAnchor previous;
        public ZiplineAnchor next;

        public Vector3 localPosition;
        public Quaternion nextAnchorRotation;
        public Collider col;

        public bool isLast;
    }
}
