/*
 * Simulates a radiation meter whose source is chosen at random. Start draws an activity and one of
 * the objects tagged Waste1 to Waste12. Each frame Update computes a dose rate to that object that
 * falls with the square of the distance, weakens it for each tagged collider the ray crosses,
 * accumulates dose, then rescales the value into a display unit. Readout and timer texts refresh
 * every paus frames, while buttons or keys spawn an object ahead of the player or load another
 * scene.
 */
using GARRIREX;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using Debug = UnityEngine.Debug;


public class MyGARRIREX2 : MonoBehaviour
{
    //create a reference to the character controller
    protected CharacterController characterController;
    public Transform RadioActive;
    public TMP_Text TextRead;

    // Reference tp our main camera
    protected Transform mainCamera;
    private Camera fpsCam;


    public float SourceBq;
    public float DoseRate;
    public string DoseUnit;

    public GameObject objectToSpawn;
    public Text textInfo;

    private float timeTotal;
    private float AccDose;

    public GameObject[] gameObjects;

    private int paus = 100;

    void Start()
    {
        characterController = GetComponentInChildren<CharacterController>();
        fpsCam = GetComponentInParent<Camera>();

        // The integer Range excludes its upper bound, so the activity is a whole number from 900
        // to 4999, replacing any inspector value.
        SourceBq = UnityEngine.Random.Range(900, 5000);

        objectToSpawn.SetActive(false);

        //Random Number
        int Rnd = UnityEngine.Random.Range(1, 13);
        // Rnd is 1–12, giving tags Waste1 to Waste12; whichever tag is drawn must exist with an
        // active object, or the lookup and .transform access fail.
        string WasteStr = "Waste" + Rnd.ToString();
        Debug.Log("Waste :" + WasteStr);
        Debug.Log("Activity :" + SourceBq.ToString());


        RadioActive = GameObject.FindGameObjectWithTag(WasteStr).transform;

        timeTotal = 0;
        AccDose = 0;

    }

    // Update is called once per frame
    void Update()
    {
        float distance = Vector3.Distance(characterController.transform.position, RadioActive.position);

        Vector3 direction = (RadioActive.position - characterController.transform.position);
        direction = direction.normalized;
        Ray ray = new Ray(characterController.transform.position, direction * distance);

        RaycastHit hit;
        Physics.Raycast(ray, out hit);

        // Inverse-square falloff: an activity of 3000 at 5 units gives 3000 × 0.662 / 150 = 13.24.
        // At distance 0 the float division gives infinity, which lands in the Gy/h branch.
        DoseRate = SourceBq * 0.662f / (6 * Mathf.Pow(distance, 2));

        RaycastHit[] hits;
        hits = Physics.RaycastAll(ray, distance);

        Debug.Log("-----------------------------");

        // Each hit with a listed tag multiplies the rate by that tag's fixed exponential factor;
        // repeated hits compound, and other tags leave the rate unchanged.
        foreach (RaycastHit Rh in hits)
        {
            switch (Rh.collider.tag)
            {
                case "Wall":
                    DoseRate *= Mathf.Exp(-1.155f);
                    break;
                case "Building":
                    DoseRate *= Mathf.Exp(-1.155f);
                    break;
                case "Iron":
                    DoseRate *= Mathf.Exp(-3.275f);
                    break;
                case "Air":
                    DoseRate *= Mathf.Exp(-0.056f);
                    break;
                case "Lead":
                    DoseRate *= Mathf.Exp(-8.2f);
                    break;
                default:
                    break;
            }
        }

        // Accumulation uses the rate before unit conversion: a flat 0.5 per hour at or below 0.5,
        // otherwise DoseRate/3600 per second, so 13.24 held for 60 s adds about 0.22.
        if (DoseRate <= 0.5)
        {
            AccDose = AccDose + ((1f / 7200f) * Time.deltaTime);
        }
        else
        {
            AccDose = AccDose + ((DoseRate / 3600) * Time.deltaTime);
        }


        // Readings at or below 0.5 are replaced by a random 0.10–0.80 each frame. Values from 1000
        // up to 9999999 are divided by 1000, so 4000 becomes 4 mGy/h, and larger values are
        // divided by a million.
        if (DoseRate <= 0.5)
        {
            DoseUnit = "μGy/h";
            DoseRate = UnityEngine.Random.Range(10f, 80f) / 100f;
        }
        else if (DoseRate > 0.5 && DoseRate < 1000)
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

        // The readout refreshes only on every paus-th frame, so the random low-level values change
        // on screen only at that pace.
        if ((Time.frameCount % paus) == 0)
        {
            TextRead.text = Math.Round(DoseRate, 2) + " " + DoseUnit;
        }

        Debug.DrawRay(characterController.transform.position, direction * distance, Color.red);

        if (InputBridge.Instance.LeftTrigger>0) {
            Debug.Log("LeftTrigger");
        }

        if (InputBridge.Instance.RightTrigger>0) {
            Debug.Log("RightTrigger");
        }

        // Spawns an active copy of the hidden objectToSpawn template 1 unit ahead of the
        // controller; F2 does the same from the keyboard.
        if (InputBridge.Instance.BButtonDown || Input.GetKeyDown(KeyCode.F2))
        {
            Debug.Log("AButton");

            Vector3 position = characterController.transform.position;
            Vector3 direction1 = characterController.transform.forward;

            float distanceFromCamra = 1.0f; // this for near camera

            Vector3 newPosition = position + direction1 * distanceFromCamra;

            var newObject = Instantiate(objectToSpawn, newPosition, Quaternion.identity);

            newObject.SetActive(true);
        }

        timeTotal += (Time.deltaTime);

        // Shows elapsed minutes and seconds, floored and not zero-padded, with AccDose rounded to
        // two places.
        if ((Time.frameCount % paus) == 0)
        {
            float minutes = Mathf.FloorToInt(timeTotal / 60);
            float seconds = Mathf.FloorToInt(timeTotal % 60);

            textInfo.text = "ﺖﻗﻮﻟﺍ " + minutes.ToString() + " : " + seconds.ToString() + " ﺔﻋﺮﺠﻟﺍ " + Math.Round(AccDose, 2) +" μGy";
        }

        // The X button or the P key loads the Trans_between scene.
        if (InputBridge.Instance.XButtonDown || Input.GetKeyDown(KeyCode.P))
        {
            SceneManager.LoadScene("Trans_between");
        }

    }
}
