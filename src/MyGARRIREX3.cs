/*
 * Simulates a dose-rate meter for one source. Each frame it measures the distance from the
 * measuring device to the object tagged Waste1, scales a fixed 1 m rate by the inverse square, and
 * cuts that rate for each tagged collider between the device and the source. The rate is then
 * added to an accumulated dose and rescaled into μGy/h, mGy/h or Gy/h. Text is written every 100th
 * frame. Start must run first, because it caches the CharacterController, finds the source and
 * sets the rate constant.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

using GARRIREX;
using UnityEngine.UI;
using UnityEngine.Animations;
using static GARRIREX.SmoothLocomotion;


public class MyGARRIREX3 : MonoBehaviour
{
	public float volume = 0.5f;


	protected CharacterController characterController;

	public Transform RadioActive;
	public TMP_Text TextRead;

	public GameObject MeasurDevice;

	/// <summary>
	/// Text fields refresh only on frames whose count is a multiple of this value.
	/// </summary>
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


	public GameObject ReadOut;

	// Text reference
	public Text textDistance;
	private float DoseRateAt1m;
	private float CircleDoseRate; // μGy.h-1
	private float CircleDim;// meter
	float distanceTravelled;
	Vector3 lastPosition;

	List<Collider> RegionList = new List<Collider>();
	public GameObject A_Region;
	public GameObject B_Region;
	public GameObject C_Region;

	bool A_RegionOk, B_RegionOk, C_RegionOk;

	public SmoothLocomotion SmoothLoc;


	void Start()
	{
		characterController = GetComponentInChildren<CharacterController>();
		fpsCam = GetComponentInParent<Camera>();


		SourceBq = Random.Range(900, 5000);
		// The spawn template stays hidden; markers are clones that Update activates.
		objectToSpawn.SetActive(false);

		int i = Random.Range(1, 13);
		string WasteStr = "Waste" + i.ToString();
		Debug.Log("Waste :" + WasteStr);

		Debug.Log("Activity :" + SourceBq.ToString());

		// The source is always the object tagged Waste1; if none exists, reading transform on the
		// null result throws.
		RadioActive = GameObject.FindGameObjectWithTag("Waste1").transform;


		timeTotal = 0;
		AccDose = 0;

		CircleDoseRate = 4385;
		CircleDim = 450;
		// Rate at 1 m from a rate of 4385 at 450 m, by inverse square: 4385 × 450² = 887,962,500
		// μGy/h.
		DoseRateAt1m = CircleDoseRate * Mathf.Pow(CircleDim, 2);

		SmoothLocomotion m_Locomotion = GetComponent<SmoothLocomotion>();
		m_Locomotion.MovementSpeed = 5;
		m_Locomotion.StrafeSpeed = 5;
		m_Locomotion.StrafeSprintSpeed = 5;

		// Seeds the tracker so the first frame adds no jump from an unset position.
		lastPosition = characterController.transform.position;

	}


	void ShowDistance()
	{
		Vector3 playerPos = characterController.transform.position;
		Vector3 playerForward = characterController.transform.forward;
		Quaternion playerRotation = characterController.transform.rotation;
		float distance = 1f;
		Vector3 readOutPos = playerPos + playerForward * distance;

		readOutPos.y += 0.2f;
		ReadOut.transform.rotation = playerRotation;
		ReadOut.transform.position = readOutPos;


		// MovementSpeed times 3.6, as for metres per second to kilometres per hour; speed 5 shows
		// 18.
		float kmh = GetComponent<SmoothLocomotion>().MovementSpeed * 3.6f;
		textDistance.text = System.Math.Round(distanceTravelled) + " م || " + System.Math.Round(kmh) + " ﺱ/ﻢﻛ";


	}

	void Update()
	{
		// Odometer that adds the straight-line movement since the last frame.
		distanceTravelled += Vector3.Distance(characterController.transform.position, lastPosition);
		lastPosition = characterController.transform.position;

		ShowDistance();


		float currentDistance = Vector3.Distance(MeasurDevice.transform.position, RadioActive.position);

		Vector3 direction = RadioActive.position - MeasurDevice.transform.position;
		direction = direction.normalized;

		Ray ray = new Ray(MeasurDevice.transform.position, direction * currentDistance);

		RaycastHit hit;
		Physics.Raycast(ray, out hit);
		Debug.DrawRay(MeasurDevice.transform.position, direction * currentDistance, Color.red);


		// Inverse square from the 1 m rate. At 10 m this gives 8,879,625. A distance of zero gives
		// infinity, which lands in the Gy/h branch.
		DoseRate = DoseRateAt1m * (1 / Mathf.Pow(currentDistance, 2));



		// Returns every collider crossed between device and source, one hit per collider. Ray
		// normalizes its direction, so currentDistance alone limits the length.
		RaycastHit[] hits = Physics.RaycastAll(ray, currentDistance);

		// Each tagged hit multiplies in a factor, so hit order does not matter; two walls give
		// 0.315² ≈ 0.099. Untagged hits change nothing.
		foreach (RaycastHit obj in hits)
		{
			switch (obj.collider.tag)
			{
				case "Wall":
					// exp(-1.155) ≈ 0.315, and Building uses the same factor. Iron gives about
					// 0.038, Air about 0.946 and Lead about 0.00027.
					DoseRate = DoseRate * Mathf.Exp(-0.75f * 1.54f);

					break;

				case "Building":
					DoseRate = DoseRate * Mathf.Exp(-0.75f * 1.54f);

					break;

				case "Iron":
					DoseRate = DoseRate * Mathf.Exp(-3.275f);
					break;

				case "Air":
					DoseRate = DoseRate * Mathf.Exp(-0.056f);

					break;

				case "Lead":
					DoseRate = DoseRate * Mathf.Exp(-8.2f);
					break;

			}
		}


		// Dose is accumulated before the unit step below rescales DoseRate in place, and readings
		// at or below 0.5 count as 0.5 μGy/h. Rate per hour ÷ 3600 × frame seconds: 3600 μGy/h
		// over a 0.02 s frame adds 0.02.
		if (DoseRate <= 0.50)
			AccDose += (0.5f / 3600) * Time.deltaTime;
		else
			AccDose += ((DoseRate / 3600) * Time.deltaTime);


		// Units Assigment
		if (DoseRate <= 0.50)
		{
			DoseUnit = "μGy/h";
			// Low readings show as a random background value from 0.10 to 0.50.
			DoseRate = Random.Range(10f, 50f) / 100f;
		}
		else if (DoseRate > 0.50 && DoseRate < 1000)
		{
			DoseUnit = "μGy/h";

		}
		else if (DoseRate > 999 && DoseRate < 9999999)
		{
			DoseUnit = "mGy/h";
			// Example: 8,879,625 μGy/h shows as 8879.6 mGy/h.
			DoseRate = DoseRate * Mathf.Pow(10, -3);

		}
		else
		{
			DoseUnit = "Gy/h";
			DoseRate = DoseRate * Mathf.Pow(10, -6);

		}


		// Only the display is throttled; dose still accumulates every frame.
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


		if (InputBridge.Instance.BButtonDown)
		{
			Debug.Log("BButton");
			// The marker is placed 1 m ahead along the facing direction and 0.6 below the
			// controller's origin, turned by a fixed rotation. It is then enabled, because the
			// template is inactive.
			Vector3 playerPos = characterController.transform.position;
			Vector3 playerForward = characterController.transform.forward;
			float distance = 1f;
			Vector3 markerPos = playerPos + playerForward * distance;
			markerPos.y = characterController.transform.position.y - 0.6f;

			var marker = Instantiate(objectToSpawn, markerPos, Quaternion.identity);
			marker.transform.Rotate(-88.553f, -50.891f, 50.415f);
			marker.SetActive(true);

			audioSource.PlayOneShot(clip, volume);


		}


		timeTotal += Time.deltaTime;
		// Round them to an integer

		if (Time.frameCount % paus == 0)
		{
			// FloorToInt splits the elapsed time; 125 s shows 2 : 5.
			float minutes = Mathf.FloorToInt(timeTotal / 60);
			float seconds = Mathf.FloorToInt(timeTotal % 60);

			// Update the text with the time
			textInfo.text = "ﺖﻗﻮﻟﺍ " + minutes.ToString() + " : " + seconds.ToString() + " ﺔﻋﺮﺠﻟﺍ " + System.Math.Round(AccDose, 2).ToString() + " μGy";

		}


		if (InputBridge.Instance.XButtonDown)
		{
			SceneManager.LoadScene("Trans_between");
		}


		if (InputBridge.Instance.AButtonDown)
		{
			// Each press raises walking and strafe speed by 1, with no upper bound.
			GetComponent<SmoothLocomotion>().MovementSpeed = GetComponent<SmoothLocomotion>().MovementSpeed + 1f;
			GetComponent<SmoothLocomotion>().StrafeSpeed = GetComponent<SmoothLocomotion>().StrafeSpeed + 1f;


		}
		if (InputBridge.Instance.YButtonDown)
		{
			GetComponent<SmoothLocomotion>().MovementSpeed = GetComponent<SmoothLocomotion>().MovementSpeed - 1f;
			GetComponent<SmoothLocomotion>().StrafeSpeed = GetComponent<SmoothLocomotion>().StrafeSpeed - 1f;
			// Lowers both speeds by 1, but resets both to 1 once walking speed drops under 1.
			if (GetComponent<SmoothLocomotion>().MovementSpeed < 1)
			{
				GetComponent<SmoothLocomotion>().MovementSpeed = 1;
				GetComponent<SmoothLocomotion>().StrafeSpeed = 1;
			}

		}

	}





}
