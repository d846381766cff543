/*
 * Moves its object toward y 5.48, z 10, then back and forth along x between 1.4 and -1.54, at ten
 * units per second.
 */
using UnityEngine;

public class InstPrefMoveMonet : MonoBehaviour {
	private float speed = 10;

	private Vector3 target = new Vector3 (1.4f, 5.48f, 10);
	// Update is called once per frame
	void Update () {
		transform.position=Vector3.MoveTowards (transform.position, target, Time.deltaTime * speed);//передвижение 1 клона
		if (transform.position == target&&target.x!=1.4f) {
			target.x = 1.4f;
		}else if(transform.position == target&&target.x!=-1.54f){
			target.x = -1.54f;
		}
	}
}
