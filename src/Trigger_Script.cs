using UnityEngine;

public class Trigger_Script : MonoBehaviour {
	public int index;
	public Guzheng_Script guzheng;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnMouseDown()
	{
		Debug.Log ("hola");
	}
	
	/// <summary>
	/// Forwards this trigger's index to TriggerPressed on the assigned guzheng.
	/// </summary>
	public void Selected(){
		guzheng.TriggerPressed (index);
	}
}
