using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Prefabmove : MonoBehaviour {
	private float speed = 4;
	/// <summary>
	/// Floats upward toward y = 5.34 at 4 units per second.
	/// </summary>
	private Vector3 target=new Vector3 (0, 5.34f, 0);

	// Use this for initialization
	void Start () {
		StartCoroutine (DestroyTimeObj ());
	}
	
	// Update is called once per frame
	void Update () {

		transform.position=Vector3.MoveTowards (transform.position, target, Time.deltaTime * speed);//передвижение 1 клона
	}

	/// <summary>
	/// The object is destroyed after 5 s, so the loop never gets a second pass.
	/// </summary>
	IEnumerator DestroyTimeObj(){
		while (true) {
			yield return new WaitForSeconds (5f);
			Destroy (gameObject);
		}
	}
}
