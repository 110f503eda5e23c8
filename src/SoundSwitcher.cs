using UnityEngine;

public class SoundSwitcher : MonoBehaviour
{
    public AudioClip[] audioClips;
    private AudioSource audio;
    public int audioIndex = 0;
    // Start is called before the first frame update
    void Start()
    {
        audio = GetComponent<AudioSource>();
        // audioIndex must be a valid index into audioClips, or Start throws before anything plays.
        audio.clip = audioClips[audioIndex];
        audio.Play();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
