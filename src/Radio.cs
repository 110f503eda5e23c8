/*
 * Raises the radio in local space until y passes 0.55. After five seconds it lowers it below 0,
 * then deactivates it.
 */
using UnityEngine;

public class Radio : MonoBehaviour
{
    private float speed = 1;
    private float totalTime = 5;
    private bool moveUp = true;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        totalTime -= Time.deltaTime;
        // Once the countdown runs out, descending runs every frame and blocks rising.
        if(totalTime < 0) {
            
            moveUp = false;
            MoveDown();
            
        }
        if(moveUp) MoveUp();
    }

    void MoveUp() 
    {
        if(this.transform.localPosition.y <= 0.55f) 
        {
            this.transform.localPosition = this.transform.localPosition + new Vector3(0,speed * Time.deltaTime,0);
        } else moveUp = false;
    }

    void MoveDown() 
    {
        if(this.transform.localPosition.y >= 0) 
        {
            this.transform.localPosition = this.transform.localPosition - new Vector3(0,speed * Time.deltaTime,0);
        }
        else 
        {
            // Restoring the flag and the timer lets a later reactivation replay the rise.
            moveUp = true;
            totalTime = 5;
            this.gameObject.SetActive(false);
        }
    }
}
