/*
 * Serializable bounds on x, y and z, plus a ratio and its upper limit.
 */
using UnityEngine;

[System.Serializable]
public class Boundary 
{
	public float xMin, xMax, zMin, zMax, yMax, yMin;
	public float ratio;
	public float ratiomax=2.2f;
}
