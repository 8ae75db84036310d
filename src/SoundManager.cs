using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;
    public AudioSource efxSource;
    public float lowPitchRange = .95f;
    public float highPitchRange = 1.05f;

    private void Awake()
    {
      instance = this;
    }

    private void Start()
    {
      // Music "No" (1) keeps the audio paused, as GameController.Playable does.
      AudioListener.pause = PlayerProgress.GetInt("PrefMusic") == 1;
    }

    /// <summary>
    /// Plays the clip on the effects source at a slightly varied pitch, so repeated sounds differ.
    /// </summary>
    public void RandomizeSfx(AudioClip clip)
    {
      efxSource.pitch = Random.Range(lowPitchRange, highPitchRange);
      efxSource.clip = clip;
      efxSource.Play();
    }
}
