using UnityEngine;

/// <summary>
/// Holds no logic; the camera is turned in Player.Update instead.
/// </summary>
public class CameraRotation : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
