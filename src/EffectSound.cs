using UnityEngine;

public class EffectSound : MonoBehaviour {
    public AudioClip shuijing;
    AudioSource audio;
	// Use this for initialization
	void Start () {
        // The source is added at runtime, so the object needs no AudioSource in the editor.
        audio = (AudioSource)gameObject.AddComponent("AudioSource");
        audio.loop = true;
        audio.clip = shuijing;
        audio.playOnAwake = true;
        audio.volume = 1;
        // Added after Awake, so playOnAwake does not start it: it is played here, with sound on.
        if( GameData.isSound )
            audio.Play();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
