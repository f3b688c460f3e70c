using UnityEngine;

public class audiocontrol : MonoBehaviour
{
	public tk2dSprite mymusic;
	public AudioClip a;
	public AudioSource music;
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Polls the toggle every frame. Sprite 4 shows muted, sprite 3 shows playing.
		if (!musicopen.open) {
			music.volume = 0.0f;
			mymusic.spriteId = 4;
		}
		if (musicopen.open) {
			music.volume = 0.5f;
			mymusic.spriteId = 3;
			// Explosion sounds play only while music is on. The flag is consumed here, so one
			// request plays once.
			if (Boom.boommusic) {
				audio.PlayOneShot (a);
				Boom.boommusic = false;
			}
		}
	}
}
