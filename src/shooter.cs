/*
 * Holds the player's shoot flag true while this UI element is pressed and false on release.
 * PlayerController.Update then fires repeatedly, spaced by fireRate and limited by energy.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class shooter : EventTrigger {

	PlayerController pc;

	void Start(){
		pc = GameObject.FindWithTag("Player").GetComponent<PlayerController> ();
	}
	public override void OnPointerUp(PointerEventData eventData){
		pc.shoot = false;
	}

	public override void OnPointerDown(PointerEventData eventData){
		pc.shoot = true;
	}


}
