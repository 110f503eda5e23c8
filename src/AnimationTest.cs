/*
 * Drives the Animator's "Check" bool from contact with objects tagged "Finish": it turns on when
 * one enters the trigger and off when it leaves.
 */
using UnityEngine;

public class AnimationTest : MonoBehaviour
{
    public GameObject obj;
    public Animator test;
    /// <summary>
    /// Set on the first exit, so only the first entry ever turns the flag on.
    /// </summary>
    bool hasTriggered = false;
    private void OnTriggerEnter(Collider other) 
    {
        if(other.gameObject.tag == "Finish" && !hasTriggered) 
        {
            Debug.Log("TEST");
            test.SetBool("Check", true);
        }
    }

    private void OnTriggerExit(Collider other) 
    {
        if(other.gameObject.tag == "Finish") 
        {
            test.SetBool("Check",false);
            hasTriggered = true;
        }
    }
}
