/*
 * Each LateUpdate puts the camera at target.position + followOffset. TempFollow's coroutine waits
 * delayBeforeFollow and saves the current target, offset and size. It then switches to the
 * settings' target over inTransitionTime, holds for followTime, and switches back over
 * outTransitionTime. MoveTo starts each switch by recording the camera's current position and
 * size, and LateUpdate blends from them toward the live followed point and the goal size. Awake
 * must run first, since it fetches the Camera.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class TempFollowSettings
{
    public Transform target;
    public float delayBeforeFollow;
    public float inTransitionTime;
    public float outTransitionTime;
    public float followTime;
    public float targetCamSize;
    public Vector3 offset;
}

/// <summary>
/// Keeps the camera at target.position + followOffset; TempFollow moves it to another target and
/// size for a while, then back.
/// </summary>
public class CameraFollow : MonoBehaviour
{
    public static CameraFollow instance;

    public Transform target;
    public Vector3 followOffset;

    Camera cam;

    // A transition blends from where it started to the followed point and toSize.
    Vector3 fromPoint;
    float fromSize;
    float toSize;
    float blend = 1;
    float blendTime;

    void Awake()
    {
        instance = this;
        cam = GetComponent<Camera>();
    }

    void LateUpdate()
    {
        Vector3 point = target.position + followOffset;

        if (blend < 1)
        {
            // With a blendTime of 1 s and 0.25 s frames, the size going from 5 to 20 reads 8.75,
            // 12.5, 16.25 and 20; a blendTime of 0 makes the step infinite, so Clamp01 jumps
            // straight to 1.
            blend = Mathf.Clamp01(blend + Time.deltaTime / blendTime);
            point = Vector3.Lerp(fromPoint, point, blend);
            cam.orthographicSize = Mathf.Lerp(fromSize, toSize, blend);
        }

        transform.position = point;
    }

    public void TempFollow(TempFollowSettings settings)
    {
        StartCoroutine(tempFollow(settings));
    }

    IEnumerator tempFollow(TempFollowSettings settings)
    {
        yield return new WaitForSeconds(settings.delayBeforeFollow);

        Transform formerTarget = target;
        Vector3 formerOffset = followOffset;
        float formerSize = cam.orthographicSize;

        MoveTo(settings.target, settings.offset, settings.targetCamSize, settings.inTransitionTime);
        yield return new WaitForSeconds(settings.inTransitionTime + settings.followTime);
        MoveTo(formerTarget, formerOffset, formerSize, settings.outTransitionTime);
    }

    void MoveTo(Transform _target, Vector3 _offset, float _size, float _time)
    {
        fromPoint = transform.position;
        fromSize = cam.orthographicSize;
        target = _target;
        followOffset = _offset;
        toSize = _size;
        blendTime = _time;
        blend = 0;
    }
}
