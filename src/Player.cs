/*
 * First-person controller: the mouse turns the object and the Horizontal/Vertical axes move it.
 * Holding W, A, S or D plays footstep clips back to back, cycling through the four-clip range
 * chosen by soundType. Entering a trigger named "radioPoint" activates the radio object.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Player : MonoBehaviour
{
    private SoundType soundType;
    public AudioClip[] footstepAudioClips;
    private AudioSource audio;
    private bool[] keys;

    private int audioIndex;


    bool keyIsDown = false;
    bool keyAlreadyDown = false;

    public GameObject radio;

    enum SoundType {
        gravel,
        metal
    }
    
    private float sensitivity = 5;
    private float minYRotation = -60;
    private float maxYRotation = 60;
    private float rotationY = 0f;
    private float speed = 2.5f;

    private void OnTriggerEnter(Collider col) 
    {
        if(col.gameObject.name == "radioPoint") {
            Debug.Log("COOLISTION");
            radio.SetActive(true);
        }
    }

    void Start() 
    {
        // Fixed to metal, so footsteps use indices 4 to 7 and footstepAudioClips needs at least 8
        // entries.
        soundType = SoundType.metal;
        if(soundType == SoundType.gravel) this.audioIndex = 0;
        else if(soundType == SoundType.metal) audioIndex = 4;

        audio = GetComponent<AudioSource>();
        audio.clip = footstepAudioClips[audioIndex];
    }

    void Update()
    {
        float rotationX = transform.localEulerAngles.y +  Input.GetAxis("Mouse X") * sensitivity;
        rotationY += Input.GetAxis("Mouse Y") * sensitivity;
        // Pitch builds up in rotationY and is clamped to ±60; for example, 58 plus a step of 5
        // gives 60. Yaw is read back from the transform instead.
        rotationY = Mathf.Clamp (rotationY, minYRotation, maxYRotation);
        transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0);

        #region AUDIO           
            keys = new bool[]{ Input.GetKey(KeyCode.W), Input.GetKey(KeyCode.A), Input.GetKey(KeyCode.S), Input.GetKey(KeyCode.D)};

            if (keys[0] || keys[1] || keys[2] || keys[3])
            {
                keyIsDown = true;
                // A new step starts only after the previous clip ends. Past the range's last clip
                // the index wraps, so metal 8 becomes 4.
                if (!audio.isPlaying)
                {
                    if(soundType == SoundType.gravel) 
                    {
                        if(this.audioIndex > 3) this.audioIndex = 0;
                    } else if(soundType == SoundType.metal) 
                    {
                        if(this.audioIndex > 7) this.audioIndex = 4;
                    }

                    audio.clip = footstepAudioClips[audioIndex];
                    audio.Play();
                    audioIndex++;
                }
            }
            // keyAlreadyDown records that walking began, so the release reset below runs once and
            // not on every idle frame.
            if (keyIsDown && !keyAlreadyDown)
                keyAlreadyDown = true;
            if (!keys[0] && !keys[1] && !keys[2] && !keys[3] && keyAlreadyDown)
            {
                audio.Stop();
                // Rewinds to the first clip of the range, so the next walk starts its cycle fresh.
                audioIndex = soundType == SoundType.metal ? 4 : 0;
                audio.clip = footstepAudioClips[audioIndex];
                keyIsDown = false;
                keyAlreadyDown = false;
            }

        #endregion
        // Scaling by deltaTime gives about 2.5 local units per second at full axis input.
        float h = Input.GetAxis("Horizontal") * speed * Time.deltaTime;
        float v = Input.GetAxis("Vertical") * speed * Time.deltaTime;

        Vector3 move = new Vector3(h, 0f, v);
        transform.Translate(move);
    }
}
