/*
 * Drives a meter for one container found by the WasteContainer tag. Start picks one of three
 * strength classes with a matching label sprite. Each frame Update casts from the player's
 * controller to the container, and when the ray hits the container's collider it sets the rate
 * from the hit distance by inverse square. Dose then accumulates, and the rate is rescaled and
 * shown every 100th frame. Buttons or keys drop markers, move the rig to a fixed point, or load
 * the transition scene.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

using GARRIREX;
using UnityEngine.UI;
using UnityEngine.Animations;
using static GARRIREX.SmoothLocomotion;


public class MyGARRIREXRiver : MonoBehaviour
{
	public float volume = 0.5f;


	protected CharacterController characterController;

	public Transform RadioActive;
	public TMP_Text TextRead;



	int paus = 100;

	protected Transform mainCamera;

	Camera fpsCam;

	public float SourceBq;

	public float DoseRate;//μGy/h

	// output string format
	public string DoseUnit;//μGy

	public GameObject objectToSpawn;


	// Text reference
	public Text textInfo;
	float timeTotal = 0f;
	float AccDose = 0;

	//audio
	public AudioSource audioSource;
	public AudioClip clip;
	public GameObject XRRig;


	// ضعيف  0.1-5 متوسط 5.1-500 مرتفع 501-2000
	public Sprite RadlblClass1, RadlblClass2, RadlblClass3;
	public GameObject lblRad;
	public Image m_Image;

	public float DoseRateuGy;//μSv/h

	public GameObject[] gameObjects;



	void Start()
	{
		characterController = GetComponentInChildren<CharacterController>();
		fpsCam = GetComponentInParent<Camera>();


		SourceBq = Random.Range(900, 5000);
		// Overwritten by the class switch below; Random.Range(1, 4) returns 1, 2 or 3, and each
		// value has a case.
		DoseRateuGy = Random.Range(900, 5000);
		objectToSpawn.SetActive(false);

		int i = Random.Range(1, 13);
		string WasteStr = "Waste" + i.ToString();
		Debug.Log("Waste :" + WasteStr);

		Debug.Log("Activity :" + SourceBq.ToString());

		RadioActive = GameObject.FindGameObjectWithTag("WasteContainer").transform;




		timeTotal = 0;
		AccDose = 0;

		int rnd = Random.Range(1, 4);



		switch (rnd)
		{
			case 1:
				Debug.Log("1");

				DoseRateuGy = Random.Range(1f, 5f);
				m_Image.sprite = RadlblClass1;

				break;

			case 2:
				Debug.Log("2");
				DoseRateuGy = Random.Range(5.1f, 500f);

				m_Image.sprite = RadlblClass2;

				break;

			case 3:
				Debug.Log("3");
				DoseRateuGy = Random.Range(501f, 2000f);

				m_Image.sprite = RadlblClass3;

				break;
		}



	}


	void Update()
	{

		// Measured from the controller rather than from a separate device.
		float currentDistance = Vector3.Distance(characterController.transform.position, RadioActive.position);


		Vector3 direction = RadioActive.position - characterController.transform.position;
		direction = direction.normalized;

		Ray ray = new Ray(characterController.transform.position, direction * currentDistance);
		RaycastHit hit;
		Physics.Raycast(ray, out hit);
		Debug.DrawRay(characterController.transform.position, direction * currentDistance, Color.red);

		RaycastHit[] hits = Physics.RaycastAll(ray, currentDistance);

		Debug.Log("-----------------------------");


		// If no container collider is hit, DoseRate keeps the previous frame's value, which has
		// already been rescaled for display.
		foreach (RaycastHit obj in hits)
		{
			if (obj.collider.CompareTag("WasteContainer"))
			{
				Debug.Log("++++++++++++++++++++++++++++++++++++" + obj.distance.ToString());
				// The hit distance is reduced by 0.2 and floored at 0.14, then the rate is
				// DoseRateuGy × 0.02 / d². A value of 100 with a hit at 1.2 m gives d = 1 and 2
				// μGy/h; at the floor the factor is about 1.02.
				float d = obj.distance;
				d = d - 0.20f;
				if (d < 0.14f)
					d = 0.14f;

				DoseRate = DoseRateuGy * (0.020f / Mathf.Pow(d, 2));
			}

		}


		if (DoseRate <= 0.50)
			AccDose += (0.5f / 3600) * Time.deltaTime;
		else
			AccDose += ((DoseRate / 3600) * Time.deltaTime);


		// Units Assigment
		if (DoseRate <= 0.50)
		{
			DoseUnit = "μGy/h";
			DoseRate = Random.Range(10f, 50f) / 100f;
		}
		else if (DoseRate > 0.50 && DoseRate < 1000)
		{
			DoseUnit = "μGy/h";

		}
		else if (DoseRate > 999 && DoseRate < 9999999)
		{
			DoseUnit = "mGy/h";
			DoseRate = DoseRate * Mathf.Pow(10, -3);

		}
		else
		{
			DoseUnit = "Gy/h";
			DoseRate = DoseRate * Mathf.Pow(10, -6);

		}


		if (Time.frameCount % paus == 0)
		{
			TextRead.text = System.Math.Round(DoseRate, 2).ToString() + " " + DoseUnit;

		}


		if (InputBridge.Instance.LeftTrigger > 0)
		{
			Debug.Log("LeftTrigger");

		}

		if (InputBridge.Instance.RightTrigger > 0)
		{
			Debug.Log("RightTrigger");
		}


		// F2 matches the B button. The marker goes 0.1 below the controller with no extra rotation
		// and no sound.
		if (InputBridge.Instance.BButtonDown || Input.GetKeyDown(KeyCode.F2))
		{
			Debug.Log("AButton");
			Vector3 playerPos = characterController.transform.position;
			Vector3 playerForward = characterController.transform.forward;
			float distance = 1f;
			Vector3 markerPos = playerPos + playerForward * distance;
			markerPos.y = characterController.transform.position.y - 0.1f;

			var marker = Instantiate(objectToSpawn, markerPos, Quaternion.identity);
			marker.SetActive(true);


		}


		timeTotal += Time.deltaTime;
		// Round them to an integer

		if (Time.frameCount % paus == 0)
		{
			float minutes = Mathf.FloorToInt(timeTotal / 60);
			float seconds = Mathf.FloorToInt(timeTotal % 60);

			// Update the text with the time
			textInfo.text = "ﺖﻗﻮﻟﺍ " + minutes.ToString() + " : " + seconds.ToString() + " ﺔﻋﺮﺠﻟﺍ " + System.Math.Round(AccDose, 2).ToString() + " μGy";

		}


		if (InputBridge.Instance.AButtonDown)
		{
			// Moves the whole rig to fixed world coordinates.
			XRRig.transform.position = new Vector3(245.6f, 28f, 28f);
		}


		// P on the keyboard also loads the transition scene.
		if (InputBridge.Instance.XButtonDown || Input.GetKeyDown(KeyCode.P))
		{
			SceneManager.LoadScene("Trans_between");
		}

	}
}
