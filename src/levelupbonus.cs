/*
 * Serializable set of level-up bonus values, editable in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class levelupbonus 
{
	public float fireRatel,regenVall,healthl,healthmaxl,EnergyMaxl;
}
