/*
 * Logs a message whenever a collider tagged "Enviro" enters this trigger.
 */
using UnityEngine;

public class MeshCollider : MonoBehaviour
{
    
    private void OnTriggerEnter(Collider other) 
    {
        if(other.gameObject.tag == "Enviro") 
        {
            Debug.Log("HIT");
        }
    }
}
