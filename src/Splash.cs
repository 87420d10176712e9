/*
 * Sets full screen and keeps the screen from sleeping, then loads GameScene asynchronously once
 * the first frame has finished rendering.
 */
using UnityEngine;
using System.Collections;


public class Splash : MonoBehaviour {

	void Awake()
    {
		Screen.fullScreen = true;

		Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

	// Use this for initialization
	void Start() 
	{
		StartCoroutine(ChangeScene());
	}

	IEnumerator ChangeScene()
	{
		yield return new WaitForEndOfFrame();
		UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("GameScene");
	}	
}
