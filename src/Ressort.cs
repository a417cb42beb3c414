/*
 * Drives a hinge platform in a timed cycle. After ressortDelay its motor turns on at full force,
 * and after springResetDelay it runs back gently. One second later the motor stops and the spring
 * can be triggered again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Ressort : MonoBehaviour
{
    public HingeJoint platformJoint;
    public bool activated = false;

    public float ressortDelay   = 0.75f;

    public float springResetDelay = 1.5f;
    public float motorForce       = 1750f;
    public float motorVelocity    = -450f;


    public void ActivateSpring()
    {
        if (!activated)
            StartCoroutine(activateSpring());
    }

    IEnumerator activateSpring()
    {
        // Set before the wait so that calls during the whole cycle, 3.25 seconds with the
        // defaults, are ignored.
        activated = true;

        yield return new WaitForSeconds(ressortDelay);
            
        JointMotor jm = platformJoint.motor;
        jm.force = motorForce;
        jm.targetVelocity = motorVelocity;
        platformJoint.motor = jm;
        platformJoint.useMotor = true;
        
        StartCoroutine(deactivateSpring());
    }

    IEnumerator deactivateSpring()
    {            
        yield return new WaitForSeconds(springResetDelay);
        
        JointMotor jm = platformJoint.motor;
        // Reverses at a quarter: with the defaults, force 437.5 and target velocity +112.5.
        jm.force = motorForce * 0.25f;
        jm.targetVelocity = -motorVelocity * 0.25f;
        platformJoint.motor = jm;
        
        yield return new WaitForSeconds(1);
        platformJoint.useMotor = false;
        
        activated = false;
    }
}
