/*
 * Sets the player's shootBazooka flag while this UI element is held down and clears it on release.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class rocketShooter : EventTrigger 
{
	PlayerController pc;

	// Use this for initialization
	void Start () {
		pc = GameObject.FindWithTag ("Player").GetComponent<PlayerController> ();
	}
	

	public override void OnPointerUp(PointerEventData eventData)
	{
		pc.shootBazooka = false;
	}

	public override void OnPointerDown(PointerEventData eventData)
	{
		pc.shootBazooka = true;
	}

}
