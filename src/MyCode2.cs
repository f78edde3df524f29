/*
 * Loads scenes from keyboard shortcuts, checked every frame in Update: P opens the transition
 * scene and keys 1 to 4 each open one named scene. ExitAPP closes the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GARRIREX;

using TMPro;


public class MyCode2 : MonoBehaviour
{

	protected CharacterController characterController;

	private void Start()
	{
		characterController = GetComponentInChildren<CharacterController>();
	}
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.P))
		{
			SceneManager.LoadScene("Trans_between");
		}



		
		// Each key is tested on its own, so every key pressed in one frame issues its own load
		// request.
		if (Input.GetKeyDown(KeyCode.Alpha1))
		{
			SceneManager.LoadScene("RadioActive");
		}
		if (Input.GetKeyDown(KeyCode.Alpha2))
		{
			SceneManager.LoadScene("RadioActive2");
		}
		if (Input.GetKeyDown(KeyCode.Alpha3))
		{
			SceneManager.LoadScene("RiverBox");
		}
		if (Input.GetKeyDown(KeyCode.Alpha4))
		{
			SceneManager.LoadScene("HazMat1");
		}

	}



	public void AddItem()
	{
	}



	public void ExitAPP()
	{
		Application.Quit();

	}









}
