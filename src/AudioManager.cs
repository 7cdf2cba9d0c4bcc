/*
 * Plays every named sound and the music from one persistent AudioManager that the rest of the game
 * reaches through the static controller. Awake builds one AudioSource per Sound entry from its
 * inspector settings, then starts the "NightAmbient" and "Music" entries. Play and ChangeMusic
 * find entries by exact name. Update fires "BirdChirp" and "TreesRustling" on their own random
 * timers, measured against Time.time.
 */
using UnityEngine;
using System;
using UnityEngine.Audio;

[System.Serializable]
public class Sound
{
    /// <summary>
    /// Play and ChangeMusic look sounds up by this name, using the first entry that matches
    /// exactly.
    /// </summary>
    public string name;
    public AudioClip clip;
    [Range(0f, 1)]
    public float volume;
    [Range(0.1f, 3)]
    public float pitch;
    public bool loop;
    /// <summary>
    /// Created in Awake, so it stays empty until then and is hidden from the inspector.
    /// </summary>
    [HideInInspector] public AudioSource source;
    public AudioMixerGroup audioMixer;
}

public class AudioManager : MonoBehaviour
{
    //Static
    public static AudioManager controller;

    //Public
    public Sound[] soundArray;
    //Isn't public but we want to see it
    [SerializeField] AudioClip[] musicArray;

    //Private
    float birdNextSound;
    float birdSoundPerRate;
    float treeNextSound;
    float treeSoundPerRate;

    void Awake()
    {
        //Set up static access
        if (controller == null)
        {
            DontDestroyOnLoad(gameObject);
            controller = this;
        }
        else if (controller != this)
        {
            Destroy(gameObject);
        }

        //Setup sound data
        foreach (Sound s in soundArray)
        {
            // Each entry gets its own source on this object, so several sounds can play at once.
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            s.source.outputAudioMixerGroup = s.audioMixer;
            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
            s.source.loop = s.loop;
        }

        // The integer Random.Range leaves out its upper bound, so the first chirp comes 10 to 15
        // seconds into the game.
        birdNextSound = UnityEngine.Random.Range(10, 16);
        treeNextSound = UnityEngine.Random.Range(9, 15);
        Play("NightAmbient");
        Play("Music");
    }

    public void Play(string name)
    {
        // An unknown name makes Array.Find return null, and the call then does nothing.
        Sound s = Array.Find(soundArray, sound => sound.name == name);
        if (s != null)
        {
            s.source.Play();
        }
    }

    public void ChangeMusic(int indexInArray)
    {
        Sound s = Array.Find(soundArray, sound => sound.name == "Music");
        if (s != null)
        {
            s.source.Stop();
            // The clip is set on both the data and the source, so the entry matches what is
            // playing; indexInArray must be inside musicArray.
            s.clip = musicArray[indexInArray];
            s.source.clip = musicArray[indexInArray];
            s.source.Play();
        }
    }

    void Update()
    {
        if (Time.time > birdNextSound)
        {
            // Example: at Time.time 12.3 a draw of 13 moves the next chirp to 25.3.
            birdSoundPerRate = UnityEngine.Random.Range(10, 16);
            birdNextSound = Time.time + birdSoundPerRate;
            Play("BirdChirp");
        }

        if (Time.time > treeNextSound)
        {
            treeSoundPerRate = UnityEngine.Random.Range(9, 15);
            treeNextSound = Time.time + treeSoundPerRate;
            Play("TreesRustling");
        }
    }
}
