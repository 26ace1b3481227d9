using UnityEngine;


public class Guzheng_Script : MonoBehaviour {
	public Texture btnTexture_Play = null; 	// Texture for the button
	public Texture btnTexture_Exit = null; 	// Texture for the button
	public GameObject mainCamera;
	public GameObject cameraAux;
	public GameObject cameraAuxInit;
	public Camera_Script cameraScript;
	public Animation[] animations;

	//Bools
	bool m_bStart = false; // True once the play button has been pressed
	bool m_bStopRotation = false; // True once the rotation of the Guzheng has stopped
	bool m_bPlay = false; // True if the camera transition has ended
	bool m_bExit = false; // True if the exit button is active
	
	float m_fAnim;
	float oldV = 0f;
	float newV = 0f;
	bool changeD;
	
	// Starting speed of rotation of Guzheng
	public float m_Velocity = 50f;
	float m_fDir = 1f;
	
	Transform iniTransform;	
	
	// Use this for initialization
	void Start () {		
		iniTransform = mainCamera.transform;		

	}
	
	// Update is called once per frame
	void Update () {
		if( m_bPlay == true ) // If the camera has ended the transition from the rotation to the note pane
		{
			// Check the touch inputs
			CheckTouches();
			return;
		}
				
		float fRotation;
		

		if(m_bStart == false) // If rotation hasn't started
		{
			// Rotate Guzheng
			fRotation = m_Velocity * Time.deltaTime ;
			transform.Rotate(new Vector3(0f,fRotation,0f));
			// This is the quaternion y component, not an angle. Its magnitude approaches zero near
			// a zero rotation about y.
			newV = Mathf.Abs(transform.rotation.y);

			// changeD records whether |y| grew this frame. OnGUI uses it to pick the stopping
			// direction.
			if (newV > oldV){
				changeD = true;
			}else{
				changeD = false;
			}
			oldV = newV;
			
		}else if( m_bExit == true ){ 
			
			m_fAnim += Time.deltaTime;
			
			// Interpolate the transition between the note pane view to the rotation view
			mainCamera.transform.rotation = Quaternion.Lerp(cameraAux.transform.rotation, cameraAuxInit.transform.rotation , m_fAnim);
			mainCamera.transform.position = Vector3.Lerp(cameraAux.transform.position, cameraAuxInit.transform.position, m_fAnim);				
			
			// Unity's Vector3 == allows a tiny tolerance, so this fires once t reaches 1 even with
			// float error.
			if( mainCamera.transform.position == cameraAuxInit.transform.position ){ 
				m_bExit = false;
				m_bStart = false;
				m_bStopRotation = false;
				m_bPlay = false;
				
				m_fAnim = 0f;
				m_fDir = 1f;
				
				oldV = 0f;
				newV = 0f;
				changeD = false;
				
				// Snap exactly onto the start pose so the next glide starts from a clean state.
				mainCamera.transform.rotation = cameraAuxInit.transform.rotation;
				mainCamera.transform.position = cameraAuxInit.transform.position;
				
			}
			
		}else if( m_bStopRotation == false ) // If the rotation has started
		{
			// Stop the rotation of the Guzheng
			fRotation = (m_Velocity * 10f) * Time.deltaTime * m_fDir;
			transform.Rotate(new Vector3(0f,fRotation,0f));
			
			// If it has finished the transition
			if(Mathf.Abs(transform.rotation.y) < 0.1f)
			{
				// Stop the rotation of the Guzheng
				transform.eulerAngles = new Vector3(0,0,0);
				
				// Stop rotation
				m_bStopRotation = true;
			}

		}else
		{
			// At 0.02 per second, t only reaches 1 after 50 seconds of accumulated time.
			m_fAnim += Time.deltaTime * 0.02f;
						
			// Interpolate the transition between the rotation and note pane view
			mainCamera.transform.rotation = Quaternion.Lerp(iniTransform.rotation, cameraAux.transform.rotation , m_fAnim); 
			mainCamera.transform.position = Vector3.Lerp(iniTransform.position, cameraAux.transform.position, m_fAnim);

			// If the transition has ended
			if( mainCamera.transform.position == cameraAux.transform.position)
			{				
				// Allow note reproduction
				m_bPlay = true;
				
			}				

		}
	}
	
	// Draw GUI
	void OnGUI()	
	{
		// Play button
		if( m_bStart == false ){ 
			// Size
			float sizeW = Screen.width * 0.2f;
			float sizeH = Screen.width * 0.2f;
			
			// Position
			float posX = 10;
			float posY = 10;
			
			if (GUI.Button(new Rect(posX,posY,sizeW,sizeH), btnTexture_Play)) {
				// Start rotation
				m_bStart = true;
				// If |y| was growing, spin backwards so the model reaches the zero pose sooner.
				if(changeD == true){
					m_fDir = -1f;
				}
				cameraScript.PlayIntro();
			}			
		}
		
		// Exit button
		if(m_bPlay == true){			
			
			// Size
			float sizeW = Screen.width * 0.1f;
			float sizeH = Screen.width * 0.1f;
			
			// Position
			float posX = 10;
			float posY = 10;
			
			// Draw exit button
			if (GUI.Button(new Rect(posX,posY,sizeW,sizeH), btnTexture_Exit))
			{
				// Start transition				
				m_bExit = true;
				// Clearing m_bPlay stops touch handling and hides this button during the return
				// glide.
				m_bPlay = false;				
				m_fAnim = 0f;
			}
		}
	}
	
	// Called when a trigger is pressed
	public void TriggerPressed(int _index)
	{
		Debug.Log("Fuera");
		
		// Only if the player is in note pane view
		if(m_bPlay == true)
		{
			Debug.Log("Dentro");
		}		
	}



	private void CheckTouches(){
		// Began plays the note outright. Moved plays it through the swipe rule in PlayNote.
		foreach(Touch touch in Input.touches)
		{
			//when the screen is first being touched
			if(touch.phase == TouchPhase.Began)
			{
				//create a ray that shoots forward from the camera at the spot the user touched
				Ray rayFromCamera = Camera.main.ScreenPointToRay (touch.position);
				RaycastHit hit;
				
				//if the user touches an object with a collider attached to it
				if(Physics.Raycast(rayFromCamera, out hit))
				{
					int tempId = GetIdFromHit(hit);
					if(tempId != -1){
						cameraScript.PlayNote(tempId, false);
						// Stop before Play restarts the string animation from its first frame.
						animations[tempId].Stop();
						animations[tempId].Play();
					}
					
				}
			}else if(touch.phase == TouchPhase.Moved){
				Ray rayFromCamera = Camera.main.ScreenPointToRay (touch.position);
				RaycastHit hit;
				
				//if the user touches an object with a collider attached to it
				if(Physics.Raycast(rayFromCamera, out hit))
				{
					int tempId = GetIdFromHit(hit);
					if(tempId != -1){
						cameraScript.PlayNote(tempId, true);
						// Restart the string only when the swipe rule restarted its note
						if(cameraScript.audios[tempId].time == 0f){
							animations[tempId].Stop();
							animations[tempId].Play();
						}
					}
					
				}
			}
		}
	}

	/// <summary>
	/// The name must match exactly. The result indexes both audios and animations, and -1 means any
	/// other collider.
	/// </summary>
	private int GetIdFromHit(RaycastHit hit){
		if(hit.transform.name == "0. Cube"){
			return 0; 
		}else if(hit.transform.name == "1. Cube"){
			return 1; 
		}else if(hit.transform.name == "2. Cube"){
			return 2; 
		}else if(hit.transform.name == "3. Cube"){
			return 3; 
		}else if(hit.transform.name == "4. Cube"){
			return 4; 
		}else if(hit.transform.name == "5. Cube"){
			return 5; 
		}else if(hit.transform.name == "6. Cube"){
			return 6; 
		}else if(hit.transform.name == "7. Cube"){
			return 7; 
		}else if(hit.transform.name == "8. Cube"){
			return 8; 
		}else if(hit.transform.name == "9. Cube"){
			return 9; 
		}else{
			return -1;
		}

	}
}
