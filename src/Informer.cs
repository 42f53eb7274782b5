using UnityEngine;

/// <summary>
/// What a pickup gives: how long its effect lasts and how strong it is.
/// </summary>
public class Informer : MonoBehaviour {

	public float interval;
	public float value;
}
