/*
 * Runs a two-zone exposure exercise. Instead of using distance, CheckRegions sets the rates each
 * frame from whether points lie inside the bounds of region A and region B. Two tracks run side by
 * side: DoseRate and AccDose follow the measuring device and feed the meter text, while CDoseRate
 * and CAccDose follow the player's controller and feed the timer text. Start picks a random region
 * B rate and a random audio clip. Update calls CheckRegions before accumulating, so each frame's
 * dose uses that frame's region test.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

using GARRIREX;
using UnityEngine.UI;
using UnityEngine.Animations;
using static GARRIREX.SmoothLocomotion;

public class MyGARRIREX3_1 : MonoBehaviour
{
	public float volume = 0.5f;


	protected CharacterController characterController;

	public Transform RadioActive;
	public TMP_Text TextRead;

	public GameObject MeasurDevice;


	public GameObject Road;

	int paus = 100;

	protected Transform mainCamera;

	Camera fpsCam;

	float SourceBq;
	float DoseRate;
	float CDoseRate;
	//μGy/h

	// output string format
	string DoseUnit;

	public GameObject objectToSpawn;


	// Text reference
	public Text textInfo;
	float timeTotal = 0f;
	float AccDose = 0;
	float CAccDose = 0;
	//audio
	public AudioSource audioSource;
	public AudioClip clip;

	public GameObject ReadOut;

	// Text reference
	public Text textDistance;
	/// <summary>
	/// Region B's rate, stored after scaling by 8770 in Start.
	/// </summary>
	int B_Region_DoseRate;
	private float DoseRateAt1m;
	private float CircleDoseRate; // μGy.hr-1
	private float CircleDim;// meter
	/// <summary>
	/// StartShowAccDose sets these two fields; Update clears ShowAccDose once more than 5 s of
	/// Time.time have passed.
	/// </summary>
	float StartPressTime = 0;
	bool ShowAccDose = false;

	float distanceTravelled;
	Vector3 lastPosition;

	AudioClip myAudioClip;

	/// <summary>
	/// Colliders touching this object, kept free of duplicates by the trigger handlers.
	/// </summary>
	List<Collider> RegionList = new List<Collider>();
	public GameObject A_Region;
	public GameObject B_Region;

	public Text MissionInfo;

	/// <summary>
	/// The A and B flags test the measuring device; the CA and CB flags test the player's
	/// controller.
	/// </summary>
	bool A_RegionOk, B_RegionOk,
		CA_RegionOk, CB_RegionOk;
	int RndID = 0;

	SmoothLocomotion SmoothLoc;

	void Start()
	{
		characterController = GetComponentInChildren<CharacterController>();
		fpsCam = GetComponentInParent<Camera>();

		SourceBq = Random.Range(900, 5000);
		ShowAccDose = false;
		objectToSpawn.SetActive(false);

		int i = Random.Range(1, 13);
		string WasteStr = "Waste" + i.ToString();
		Debug.Log("Waste :" + WasteStr);

		Debug.Log("Activity :" + SourceBq.ToString());

		RadioActive = GameObject.FindGameObjectWithTag("Waste1").transform;


		timeTotal = 0;
		AccDose = 0;
		CAccDose = 0;

		CircleDoseRate = 4385;
		CircleDim = 450;
		DoseRateAt1m = CircleDoseRate * Mathf.Pow(CircleDim, 2);


		SmoothLocomotion m_Locomotion = GetComponent<SmoothLocomotion>();
		m_Locomotion.MovementSpeed = 5;
		m_Locomotion.StrafeSpeed = 5;
		m_Locomotion.StrafeSprintSpeed = 5;


		A_Region.GetComponent<Renderer>().material.color = new Color32(216, 226, 24, 0);
		B_Region.GetComponent<Renderer>().material.color = new Color32(150, 75, 0, 0);

		lastPosition = characterController.transform.position;


		int[] myRadArray = new int[] { 50, 100, 150, 200, 250, 300, 350, 400 };

		int rateIndex = Random.Range(0, myRadArray.Length);
		// The int overload excludes the maximum, so any of the eight entries can be picked.
		B_Region_DoseRate = myRadArray[rateIndex];

		Debug.Log(B_Region_DoseRate);
		MissionInfo.text = "عﺎﻌﺷﺍ لﺪﻌﻤﺑ ﻲﻟﻭﻻﺍ ﺔﻘﻄﻨﻤﻟﺍ\n0.5 Roentgen/h" + "\n" +
		"عﺎﻌﺷﺍ لﺪﻌﻤﺑ ﺔﻴﻧﺎﺜﻟﺍ ﺔﻘﻄﻨﻤﻟﺍ\n" + B_Region_DoseRate.ToString() + " Roentgen/h";
		// The mission text above keeps the listed value; only the stored rate is scaled, so 200
		// becomes 1,754,000.
		B_Region_DoseRate = B_Region_DoseRate * 8770;


		Debug.Log(B_Region_DoseRate);

		Road.SetActive(false);

		// The int overload returns 1, 2 or 3, and only 1 also shows the Road object.
		RndID = Random.Range(1, 4);
		Debug.Log(RndID);
		switch (RndID)
		{
			case 1:

				myAudioClip = Resources.Load<AudioClip>("rad_m1");
				Road.SetActive(true);
				break;

			case 2:
				myAudioClip = Resources.Load<AudioClip>("rad_m2");
				break;

			case 3:
				myAudioClip = Resources.Load<AudioClip>("rad_m3");
				break;

			case 4:
				myAudioClip = Resources.Load<AudioClip>("rad_m4");
				break;

			default:
				myAudioClip = Resources.Load<AudioClip>("rad_m1");
				break;
		}

		// The chosen clip plays on the same AudioSource that later plays the marker sound through
		// PlayOneShot.
		audioSource.clip = myAudioClip;
		audioSource.Play();

	}


	void CheckRegions()
	{
		// Bounds.Contains tests the collider's axis-aligned box, so for a rotated region the box
		// corners also count as inside.
		if (A_Region.GetComponent<Collider>().bounds.Contains(characterController.transform.position))
		{
			Debug.Log("AAAAAAAAAAAAAAA");
			CA_RegionOk = true;
		}
		else
		{
			CA_RegionOk = false;
		}

		if (B_Region.GetComponent<Collider>().bounds.Contains(characterController.transform.position))
		{
			Debug.Log("BBBBBBBBBBBBBBBBBBBBBBBBBBBBB");
			CB_RegionOk = true;

		}
		else
		{
			CB_RegionOk = false;
		}
		// Player rate: outside both regions gives background 0.10 to 0.50, A alone gives 4300 to
		// 4500, and A with B gives a random int within 200 of region B's rate. A listed 200 gives
		// 1,753,800 to 1,754,199. Inside B but not A leaves the previous value.
		if (!CA_RegionOk && !CB_RegionOk)
			CDoseRate = Random.Range(10f, 50f) / 100f;
		else
		{
			if (CA_RegionOk && !CB_RegionOk)
				CDoseRate = Random.Range(4300f, 4500f);
			else
			{
				if (CA_RegionOk && CB_RegionOk)
					CDoseRate = Random.Range(B_Region_DoseRate - 200, B_Region_DoseRate + 200);

			}
		}

		// The same tests for the measuring device's position, driving DoseRate.
		if (A_Region.GetComponent<Collider>().bounds.Contains(MeasurDevice.transform.position))
		{
			A_RegionOk = true;


		}
		else
		{
			A_RegionOk = false;
		}
		if (B_Region.GetComponent<Collider>().bounds.Contains(MeasurDevice.transform.position))
		{
			B_RegionOk = true;

		}
		else
		{
			B_RegionOk = false;
		}


		if (!A_RegionOk && !B_RegionOk)
			DoseRate = Random.Range(10f, 50f) / 100f;
		else
		{
			if (A_RegionOk && !B_RegionOk)
				DoseRate = Random.Range(4300f, 4500f);
			else
			{
				if (A_RegionOk && B_RegionOk)
					DoseRate = Random.Range(B_Region_DoseRate - 200, B_Region_DoseRate + 200);

			}
		}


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


		float kmh = GetComponent<SmoothLocomotion>().MovementSpeed * 3.6f;
		textDistance.text = System.Math.Round(distanceTravelled) + " م || " + System.Math.Round(kmh) + " ﺱ/ﻢﻛ";


	}

	void OnTriggerEnter(Collider other)
	{
		// Enter and Stay both add a collider only when it is missing, so each appears once; Exit
		// removes it.
		if (!RegionList.Contains(other))
			RegionList.Add(other);

	}

	void OnTriggerExit(Collider other)
	{
		if (RegionList.Contains(other))
			RegionList.Remove(other);
	}
	void OnTriggerStay(Collider other)
	{
		if (!RegionList.Contains(other))
			RegionList.Add(other);

	}




	void Update()
	{


		distanceTravelled += Vector3.Distance(characterController.transform.position, lastPosition);
		lastPosition = characterController.transform.position;

		ShowDistance();
		// Must run before accumulation so the dose uses this frame's region rates.
		CheckRegions();

		float currentDistance = Vector3.Distance(MeasurDevice.transform.position, RadioActive.position);

		Vector3 direction = RadioActive.position - MeasurDevice.transform.position;
		direction = direction.normalized;

		Ray ray = new Ray(MeasurDevice.transform.position, direction * currentDistance);
		RaycastHit hit;
		Physics.Raycast(ray, out hit);
		Debug.DrawRay(MeasurDevice.transform.position, direction * currentDistance, Color.red);


		// These hits are not used for dose in this variant; CheckRegions has already set both
		// rates.
		RaycastHit[] hits = Physics.RaycastAll(ray, currentDistance);


		// Two independent accumulators, AccDose from the device rate and CAccDose from the player
		// rate, each floored at 0.5 μGy/h. Only DoseRate is rescaled afterwards, so CDoseRate
		// stays in μGy/h.
		if (DoseRate <= 0.50)
			AccDose += (0.5f / 3600) * Time.deltaTime;
		else
			AccDose += ((DoseRate / 3600) * Time.deltaTime);

		if (CDoseRate <= 0.50)
			CAccDose += (0.5f / 3600) * Time.deltaTime;
		else
			CAccDose += ((CDoseRate / 3600) * Time.deltaTime);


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


		// The 5 s window is checked every frame, but the text only changes on frames that are
		// multiples of paus.
		if (ShowAccDose && (Time.time - StartPressTime) > 5)
			ShowAccDose = false;

		if (Time.frameCount % paus == 0)
		{
			// Shows the device rate, or AccDose while the window opened by StartShowAccDose is
			// active.
			if (!ShowAccDose)
				TextRead.text = System.Math.Round(DoseRate, 2).ToString() + " " + DoseUnit;
			else
				TextRead.text = System.Math.Round(AccDose, 2).ToString() + " μGy";

		}


		if (InputBridge.Instance.LeftTrigger > 0)
		{
			Debug.Log("LeftTrigger");

		}

		if (InputBridge.Instance.RightTrigger > 0)
		{
			Debug.Log("RightTrigger");
		}


		// Drops a marker like the other meter: 1 m ahead, 0.6 down, fixed rotation, sound.
		if (InputBridge.Instance.BButtonDown)
		{
			Debug.Log("BButton");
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
			// This line reports the player's dose, CAccDose, not the meter's AccDose.
			float minutes = Mathf.FloorToInt(timeTotal / 60);
			float seconds = Mathf.FloorToInt(timeTotal % 60);

			// Update the text with the time
			textInfo.text = "ﺖﻗﻮﻟﺍ " + minutes.ToString() + " : " + seconds.ToString() + " ﺔﻋﺮﺠﻟﺍ " + System.Math.Round(CAccDose, 2).ToString() + " μGy";

		}

		if (InputBridge.Instance.XButtonDown)
		{
			SceneManager.LoadScene("Trans_between");
		}


		if (InputBridge.Instance.AButtonDown)
		{
			GetComponent<SmoothLocomotion>().MovementSpeed = GetComponent<SmoothLocomotion>().MovementSpeed + 1f;
			GetComponent<SmoothLocomotion>().StrafeSpeed = GetComponent<SmoothLocomotion>().StrafeSpeed + 1f;


		}
		if (InputBridge.Instance.YButtonDown)
		{
			// Lowers both speeds by 1, with a floor of 1 applied to both.
			GetComponent<SmoothLocomotion>().MovementSpeed = GetComponent<SmoothLocomotion>().MovementSpeed - 1f;
			GetComponent<SmoothLocomotion>().StrafeSpeed = GetComponent<SmoothLocomotion>().StrafeSpeed - 1f;
			if (GetComponent<SmoothLocomotion>().MovementSpeed < 1)
			{
				GetComponent<SmoothLocomotion>().MovementSpeed = 1;
				GetComponent<SmoothLocomotion>().StrafeSpeed = 1;
			}

		}

	}
	/// <summary>
	/// Public trigger for the 5 s accumulated-dose display; calling it again restarts the window.
	/// </summary>
	public void StartShowAccDose()
	{
		StartPressTime = Time.time;
		ShowAccDose = true;


	}

}
