/*
 * Button handlers that switch scenes through SceneManagerCH by index.
 */
using UnityEngine;

public class Gotomenu : MonoBehaviour {

	public void Gomenu(){
		SceneManagerCH.LoadNoLevelScene(0);
	}
	public void Gomenu2(){
		SceneManagerCH.LoadNoLevelScene(1);
	}
	public void Gomain(){
		SceneManagerCH.LoadScene(2);
	}
}
