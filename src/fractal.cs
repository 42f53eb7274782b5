/*
 * Grows a branching fractal at runtime. Each node adds its mesh and material and, while under
 * maxDepth, spawns four children 0.2 seconds apart, each one level deeper with the parent's
 * settings copied. Nodes at depth 3 or deeper branch only if one spawnProbability roll succeeds.
 * Each node takes hits from trigger contacts other than Boundary or Enemy and is destroyed when
 * they run out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class fractal : MonoBehaviour {

	public int depth = 1;

	public Mesh mesh;
	public Material material;
	public int maxDepth;
	public float childScale;

	int hitPoints;

	void OnTriggerEnter(Collider other) 
	{
		if (other.tag == "Boundary" || other.tag=="Enemy")
		{
			return;
		}
		if (other.tag == "Player")
		{
			// The code then continues to the hit-point step below.
			Destroy(other.gameObject);
			Destroy(gameObject);
		}
		hitPoints-- ;
		Debug.Log (hitPoints);
		if (hitPoints < 1) 
		{
			Destroy(gameObject);
		}
	}
	void Start () {
		  
		gameObject.AddComponent<MeshFilter>().mesh = mesh; //adds mesh
		gameObject.AddComponent<MeshRenderer>().material = material;//adds above material
		// Depth 1 gives 4 hit points; depth 4 and beyond gives 1.
		hitPoints = 5-depth;
		if(hitPoints<1)
			{
			hitPoints=1;
			}
		Debug.Log ("in start");
		if (depth < maxDepth) {

			StartCoroutine (CreateChildren ()); //creates children
		}
		

	}
	public float spawnProbability;
	private IEnumerator CreateChildren()
	{
		// Depths 1 and 2 always branch; a single roll decides all four children for deeper nodes.
		if (depth < 3) {
			yield return new WaitForSeconds (0.2f);
			new GameObject ("Fractal Child").AddComponent<fractal> ().Initialize (this, Vector3.up, Quaternion.Euler (25, 0, 0));
		
			yield return new WaitForSeconds (0.2f);
			new GameObject ("Fractal Child").AddComponent<fractal> ().Initialize (this, Vector3.right, Quaternion.Euler (0, -25, -90));
		
			yield return new WaitForSeconds (0.2f);
			new GameObject ("Fractal Child").AddComponent<fractal> ().Initialize (this, Vector3.left, Quaternion.Euler (0, 25, 90));
		
			yield return new WaitForSeconds (0.2f);
			new GameObject ("Fractal Child").AddComponent<fractal> ().Initialize (this, Vector3.down, Quaternion.Euler (-25, 0, 0));
		} else 
		{
			if (Random.value < spawnProbability) 
			{
				yield return new WaitForSeconds (0.2f);
				new GameObject ("Fractal Child").AddComponent<fractal> ().Initialize (this, Vector3.up, Quaternion.Euler (25, 0, 0));
				
				yield return new WaitForSeconds (0.2f);
				new GameObject ("Fractal Child").AddComponent<fractal> ().Initialize (this, Vector3.right, Quaternion.Euler (0, -25, -90));
				
				yield return new WaitForSeconds (0.2f);
				new GameObject ("Fractal Child").AddComponent<fractal> ().Initialize (this, Vector3.left, Quaternion.Euler (0, 25, 90));
				
				yield return new WaitForSeconds (0.2f);
				new GameObject ("Fractal Child").AddComponent<fractal> ().Initialize (this, Vector3.down, Quaternion.Euler (-25, 0, 0));
			}
		}
	}

	private void Initialize (fractal parent, Vector3 direction, Quaternion orientation)
	{
		mesh = parent.mesh;
		material = parent.material;
		maxDepth = parent.maxDepth;
		depth = parent.depth + 1;
		spawnProbability = parent.spawnProbability;
		childScale = parent.childScale;
		transform.parent = parent.transform;
		// With childScale 0.5, a child is scaled 0.2 to 0.8 and sits 0.75 local units from the
		// parent's centre on its side.
		transform.localScale = Vector3.one * Random.Range(childScale-0.3f,childScale+0.3f);
		transform.localPosition = Vector3.up * (0.5f+0.5f*childScale);
		transform.localPosition = direction * (0.5f+0.5f*childScale);
		transform.localRotation = orientation;
		gameObject.AddComponent<Rigidbody>();
		gameObject.GetComponent<Rigidbody>().useGravity = false;
	}
}
