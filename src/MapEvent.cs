/*
 * Runs inspector-set UnityEvents when colliders on layers in triggerMask enter, stay in or leave
 * this trigger. Each of the three MapEventTrigger slots keeps its own state and last use time.
 * HandleTriggerEventInteraction decides whether a slot may fire, and InvokeEvent passes it to its
 * MapEventAction. That action invokes at once or after a delay through CoroutineManager, and while
 * a delayed action is pending, a shared flag blocks all three slots. OnLevelRestart makes every
 * slot ready again.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class MapEvent : MonoBehaviour, ILevelRestartable
{
    public enum TriggerType
    {
        enter,
        stay,
        exit
    }

    public enum EventRepeatType
    {
        none,
        once,
        multiple,
    }

    public enum EventState
    { 
        none,
        ready_to_use,
        used,
    }

    [Serializable]
    public class MapEventAction
    {
        public float invokeDelay;
        public UnityEvent actionEvent;

        MapEvent mapEvent;

        /// <summary>
        /// A zero delay invokes at once; any other delay schedules the invocation through
        /// CoroutineManager and holds the owner's isInvokingSomeEvent flag until it runs.
        /// </summary>
        public void InvokeAction(MapEvent _mapEvent)
        {
            mapEvent = _mapEvent;

            if (invokeDelay == 0)
            {
                if (actionEvent != null)
                    actionEvent.Invoke();
            }
            else
            {
                mapEvent.isInvokingSomeEvent = true;

                CoroutineManager.instance.RunAction(() =>
                {
                    if (actionEvent != null)
                        actionEvent.Invoke();

                    mapEvent.isInvokingSomeEvent = false;
                }, invokeDelay);
            }
        }
    }

    [Serializable]
    public class MapEventTrigger
    {
        public TriggerType triggerType;
        public EventRepeatType repeatType;
        public EventState currentEventState;

        public float useDelay;

        public MapEventAction triggerEvent;

        /// <summary>
        /// Time.time of the last firing, compared against useDelay for repeat firings.
        /// </summary>
        [HideInInspector]
        public float lastUseTime;
    }

    public LayerMask triggerMask;

    [Header("Enter")]
    public MapEventTrigger triggerEnterEvent;
    [Header("Stay")]
    public MapEventTrigger triggerStayEvent;
    [Header("Exit")]
    public MapEventTrigger triggerExitEvent;

    public Collider triggerCollider;

    /// <summary>
    /// Set while a delayed action is pending; the enter, stay and exit slots share it, so none of
    /// them fires meanwhile.
    /// </summary>
    bool isInvokingSomeEvent;

    public void OnLevelRestart()
    {
        triggerEnterEvent.currentEventState = EventState.ready_to_use;
        triggerStayEvent.currentEventState = EventState.ready_to_use;
        triggerExitEvent.currentEventState = EventState.ready_to_use;
    }

    private void OnTriggerEnter(Collider collider)
    {
        if (triggerEnterEvent != null && triggerEnterEvent.triggerEvent != null && !isInvokingSomeEvent)
        {
            HandleTriggerEventInteraction(collider, triggerEnterEvent);
        }
    }

    private void OnTriggerStay(Collider collider)
    {
        if (triggerStayEvent != null && triggerStayEvent.triggerEvent != null && !isInvokingSomeEvent)
        {
            HandleTriggerEventInteraction(collider, triggerStayEvent);
        }
    }

    private void OnTriggerExit(Collider collider)
    {
        if (triggerExitEvent != null && triggerExitEvent.triggerEvent != null && !isInvokingSomeEvent)
        {
            HandleTriggerEventInteraction(collider, triggerExitEvent);
        }
    }

    void HandleTriggerEventInteraction(Collider collider, MapEventTrigger eventTrigger)
    {
        // Bit test: for layer 8, 1 << 8 is 256, and OR-ing it into the mask leaves the mask
        // unchanged only when that bit is already set.
        if (triggerMask == (triggerMask | (1 << collider.gameObject.layer)))
        {
            // A slot in state none never fires. Only multiple lets a used slot fire again, and
            // only after Time.time passes lastUseTime plus useDelay, e.g. after 12 for 10 and 2.
            // Slots set to none or once stop after their first firing until OnLevelRestart.
            if (eventTrigger.currentEventState == EventState.ready_to_use)
            {
                InvokeEvent(eventTrigger);
            }
            else if (eventTrigger.currentEventState == EventState.used && eventTrigger.repeatType == EventRepeatType.multiple && Time.time > eventTrigger.lastUseTime + eventTrigger.useDelay)
            {
                InvokeEvent(eventTrigger);
            }
        }
    }

    public void InvokeEvent(MapEventTrigger eventTrigger)
    {
        if (triggerEnterEvent != null)
        {
            eventTrigger.triggerEvent.InvokeAction(this);
        }

        // The slot is marked used at once, even while its action still waits on a delay.
        eventTrigger.lastUseTime = Time.time;
        eventTrigger.currentEventState = EventState.used;
    }

    private void OnDrawGizmos()
    {
        BoxCollider box = triggerCollider.GetComponent<BoxCollider>();
        
        if (box != null)
        {
            Gizmos.color = Color.green;

            Transform tf = triggerCollider.transform;
            Vector3 center = tf.position;
            // World-space half sizes divided by lossy scale give local half sizes; z is dropped,
            // so a flat rectangle around the transform's pivot is drawn in its local XY plane.
            Vector3 extents = new Vector3(box.bounds.extents.x / tf.lossyScale.x, box.bounds.extents.y / tf.lossyScale.y, 0);

            Gizmos.DrawLine(tf.TransformPoint(new Vector3(-extents.x, -extents.y, 0)), tf.TransformPoint(new Vector3(-extents.x, extents.y, 0)));
            Gizmos.DrawLine(tf.TransformPoint(new Vector3(-extents.x, extents.y, 0)), tf.TransformPoint(new Vector3(extents.x, extents.y, 0)));
            Gizmos.DrawLine(tf.TransformPoint(new Vector3(extents.x, extents.y, 0)), tf.TransformPoint(new Vector3(extents.x, -extents.y, 0)));
            Gizmos.DrawLine(tf.TransformPoint(new Vector3(extents.x, -extents.y, 0)), tf.TransformPoint(new Vector3(-extents.x, -extents.y, 0)));
        }
    }
}
