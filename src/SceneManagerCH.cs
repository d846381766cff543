using UnityEngine.SceneManagement;

public static class SceneManagerCH {

	// Both load the scene of this build index.
	public static void LoadScene(int index){
		SceneManager.LoadScene (index);
	}
	public static void LoadNoLevelScene(int index){
		SceneManager.LoadScene (index);
	}
}
