/*
 * Plays a clip from audioClips on this object's AudioSource whenever it touches a trigger tagged
 * "Radio".
 */
using UnityEngine;

public class AudioSwitch : MonoBehaviour
{
    public AudioSource audSrc;
    public AudioClip[] audioClips = new AudioClip[2];
    private int audioIndex = 0;

    // Start is called before the first frame update
    void Start()
    {
        // Replaces any Inspector-assigned source, and needs audioClips to hold at least one entry.
        audSrc = GetComponent<AudioSource>();
        audSrc.clip = audioClips[0];
    }

    private void OnTriggerEnter(Collider other) 
    {
        if(other.gameObject.tag == "Radio") 
        {
            // Each entry restarts the clip at audioIndex from the beginning.
            audSrc.clip = audioClips[audioIndex];
            audSrc.Play();
            if(!audSrc.isPlaying) 
            {
                audioIndex += 1;
                audSrc.clip = audioClips[audioIndex];
                audSrc.Play();
            }
        }
    }
}
