using UnityEngine;

public class Camera_Script : MonoBehaviour {
	public AudioSource[] audios; 
	public AudioClip intro; 
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void PlayIntro(){
		audio.Play ();
						
	}

	public void PlayNote(int _index, bool move){
		// While swiping, a note restarts only when silent or more than 0.8 s in, so dragging
		// doesn't restart it every frame.
		if (move) {
			if (!audios [_index].isPlaying) {
				audios [_index].Play ();
			}else if(audios [_index].time > 0.8f){
				audios[_index].Play ();
			}
				
		} else {			
			audios [_index].Play ();
		}
		
	}
}
