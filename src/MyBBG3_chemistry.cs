/*
 * Runs a first-person chemistry exercise. Start picks a random mission (1–3), plays its audio
 * clip, and draws a random gas type and alarm level. Each frame Update adds up distance walked,
 * places a floating readout and calls CheckRegions. CheckRegions tests the player and the
 * measuring device against the box bounds of Chem_Region. The device inside lights LED images
 * through ShowAlarm; the player inside without protection sets YouDead, after which ShowAlarmMsg
 * keeps a message in front of the player. Trigger callbacks keep RegionList, and controller
 * buttons spawn objects, change walking speed or load another scene.
 */
using GARRIREX;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

using System;
using Debug = UnityEngine.Debug;


public class MyBBG3_chemistry : MonoBehaviour
{
    //create a reference to the character controller
    protected CharacterController characterController;
    public Transform RadioActive;
    public TMP_Text TextRead;
    public GameObject MeasurDevice;
    public GameObject AlarmMsg;

    public GameObject Road;

    // Reference tp our main camera
    protected Transform mainCamera;
    private Camera fpsCam;


    public float SourceBq;
    public float DoseRate;
    public string DoseUnit;

    public GameObject objectToSpawn;
    public Text textInfo;

    /// <summary>
    /// Read by CheckRegions each frame: when false, standing inside Chem_Region sets YouDead. Other
    /// components change it through ChangeProtectionState.
    /// </summary>
    public bool ProtectOK; // مواد الوقاية

    private float timeTotal;
    private float AccDose;

    /// <summary>
    /// Frame interval for refreshing the timer text; with 100 the text changes on every 100th
    /// frame, about every 1.7 s at 60 fps.
    /// </summary>
    private int paus = 100;
    public float volume = 0.5f;
    public AudioSource audioSource;
    public AudioSource AlarmAudio;
    public AudioClip clip;

    public GameObject ReadOut;
    public Text textDistance;

    private float DoseRateAt1m;
    private float CircleDoseRate;
    private float CircleDim;

    /// <summary>
    /// Sum of per-frame position changes in world units, shown rounded by ShowDistance.
    /// </summary>
    private float distanceTravelled;

    private Vector3 lastPosition;

    /// <summary>
    /// LED images of the measuring device, matched by GameObject name: Power, Blood, Blister,
    /// Nerve, Low, Med and High.
    /// </summary>
    public List<Image> LedList = new List<Image>();

    /// <summary>
    /// Colliders overlapping this object's trigger, each listed once; CheckRegions scans it for the
    /// Chem_Region tag.
    /// </summary>
    private List<Collider> RegionList; 

    public GameObject Chem_Region;
    /// <summary>
    /// Mission number from 1 to 3, because Random.Range with int bounds excludes the upper bound 4.
    /// </summary>
    private int RndID;

    private bool Chem_RegionOk;
    private bool Make_Alarm;

    /// <summary>
    /// After Start it is only ever set to true, so once set, the alarm message is repositioned
    /// every frame from then on.
    /// </summary>
    private bool YouDead;
    private bool Pro_Cloth;

    public SmoothLocomotion SmoothLoc;

    public Image m_Image;

    private AudioClip myAudioClip;

    /// <summary>
    /// GasID selects which agent LED lights and GasAlarm which level LED; Start draws both in the
    /// range 1–3.
    /// </summary>
    private int GasID;
    private int GasAlarm;

    void Start()
    {
        // The trigger handlers add to and remove from this list, so it must exist before they run.
        RegionList = new List<Collider>();

        characterController = GetComponentInChildren<CharacterController>();
        fpsCam = GetComponentInParent<Camera>();

        objectToSpawn.SetActive(false);

        AlarmMsg.SetActive(false);

        UnityEngine.Random.Range(1, 4);
        timeTotal = 0;
        AccDose = 0;

        GetComponent<SmoothLocomotion>().MovementSpeed = 5;
        GetComponent<SmoothLocomotion>().StrafeSpeed = 5;
        GetComponent<SmoothLocomotion>().StrafeSprintSpeed = 5;

        // Seeds the previous position so the first Update adds only real movement, not the
        // distance from the origin.
        lastPosition = characterController.transform.position;

        // Every LED starts off except Power, the same idle state that ShowAlarm(false) restores.
        foreach (Image imageItem in LedList)
        {
            imageItem.enabled = false;
        }

        foreach (Image imageItem in LedList)
        {
            if (imageItem.name == "Power")
            {
                imageItem.enabled = true;
            }
        }

        Pro_Cloth = false;

        // Tints the region's material yellowish with alpha set to 0.
        Chem_Region.GetComponent<Renderer>().material.color = new Color32(216, 226, 24, 0);

        // Road stays hidden unless the switch below picks mission 1.
        Road.SetActive(false);

        RndID = UnityEngine.Random.Range(1, 4);
        Debug.Log("ID :" + RndID.ToString());

        GasID = UnityEngine.Random.Range(1, 4);
        GasAlarm = UnityEngine.Random.Range(1, 4);

        // RndID is always 1–3, so the default branch only matters if that range changes; it falls
        // back to mission 1's clip without showing Road.
        switch (RndID) {
            case 1:
                myAudioClip = Resources.Load<AudioClip>("wmission_chem1");
                Road.SetActive(true);
            break;
            case 2:
                myAudioClip = Resources.Load<AudioClip>("wmission_chem2");
            break;
            case 3:
                myAudioClip = Resources.Load<AudioClip>("wmission_chem3");
            break;
            default:
                myAudioClip = Resources.Load<AudioClip>("wmission_chem1");
            break;
        }

        // The mission clip starts at once; the spawn sound later uses PlayOneShot on the same
        // source, which does not replace this clip.
        audioSource.clip = myAudioClip;
        audioSource.Play();

        YouDead = false;
    }

    /// <summary>
    /// Uses Collider.bounds, the axis-aligned box around Chem_Region, so for a rotated or non-box
    /// region, points in the box corners count as inside. It runs every frame from Update, so the
    /// LED state and alarm sound follow the device position all the time. Make_Alarm is rebuilt on
    /// each call and is true if any collider in RegionList carries the Chem_Region tag.
    /// </summary>
    void CheckRegions() {
        if (Chem_Region.GetComponent<Collider>().bounds.Contains(characterController.transform.position))
        {
            Debug.Log("AAAAAAAAAAAAAAA");
            Chem_RegionOk = true;
            // This only sets YouDead; leaving the region or turning protection on later does not
            // clear it.
            if (ProtectOK == false) {
                YouDead = true;
            }
        }
        else
        {
            Chem_RegionOk = false;
        }

        if (Chem_Region.GetComponent<Collider>().bounds.Contains(MeasurDevice.transform.position))
        {
            ShowAlarm(true);
        }else {
            ShowAlarm(false);
        }

        Make_Alarm = false;
        foreach (Collider col in RegionList) {
            if (col.tag == "Chem_Region") {
                Make_Alarm = true;
            }
        }
    }

    /// <summary>
    /// With true, it lights Power, the agent LED for GasID and the level LED for GasAlarm, and
    /// starts the alarm sound only if it is not already playing, so calling it every frame does not
    /// restart the clip. With false, it turns off every LED but Power and stops the sound. Example:
    /// GasID 3 and GasAlarm 1 light Nerve, Low and Power.
    /// </summary>
    void ShowAlarm(bool Alarm_State){

        if (Alarm_State == true) {


            foreach (Image imageItem in LedList)
            {
                switch (GasID) {
                    case 1:
                        if (imageItem.name == "Blood")
                        {
                            imageItem.enabled = true;
                        }
                    break;
                    case 2:
                        if (imageItem.name == "Blister")
                        {
                            imageItem.enabled = true;
                        }
                    break;
                    case 3:
                        if (imageItem.name == "Nerve")
                        {
                            imageItem.enabled = true;
                        }
                    break;
                    default:
                        if (imageItem.name == "Blood")
                        {
                            imageItem.enabled = true;
                        }
                    break;
                }

                switch (GasAlarm) {
                    case 1:
                        if (imageItem.name == "Low")
                        {
                            imageItem.enabled = true;
                        }
                    break;
                    case 2:
                        if (imageItem.name == "Med")
                        {
                            imageItem.enabled = true;
                        }
                    break;
                    case 3:
                        if (imageItem.name == "High")
                        {
                            imageItem.enabled = true;
                        }
                    break;
                    default:
                        if (imageItem.name == "Med")
                        {
                            imageItem.enabled = true;
                        }
                    break;
                }

                if (imageItem.name == "Power")
                {
                    imageItem.enabled = true;
                }
            }
            if (AlarmAudio.isPlaying == false) {
                AlarmAudio.Play();
            }
        }else {
            foreach (Image imageItem in LedList)
            {
                if (imageItem.name == "Power")
                {
                    imageItem.enabled = true;
                }else{
                    imageItem.enabled = false;
                }
            }
            AlarmAudio.Stop();
        }
    }


    /// <summary>
    /// Casts from the player toward RadioActive, limited to the distance between them so only
    /// colliders in between are reported. It draws the ray in the Scene view and logs each hit's
    /// tag and distance.
    /// </summary>
    void GetRay()
    {
        float distance = Vector3.Distance(characterController.transform.position, RadioActive.position);

        Vector3 direction = (RadioActive.position - characterController.transform.position);
        direction = direction.normalized;
        Ray ray = new Ray(characterController.transform.position, direction * distance);

        RaycastHit hit;
        Physics.Raycast(ray, out hit);

        Debug.DrawRay(characterController.transform.position, direction * distance, Color.red);

        RaycastHit[] hits;
        hits = Physics.RaycastAll(ray, distance);

        foreach (RaycastHit Rh in hits)
        {
            Debug.Log("tag: " + Rh.collider.tag);
            Debug.Log("distance: " + Rh.distance);
        }
    }

    /// <summary>
    /// Places ReadOut 1 unit ahead of the controller and 0.2 up, facing the controller's rotation,
    /// then writes the rounded distance walked and speed. MovementSpeed times 3.6 converts metres
    /// per second to km/h, so a speed of 5 shows 18.
    /// </summary>
    void ShowDistance(){

        Vector3 position = characterController.transform.position;
        Vector3 direction = characterController.transform.forward;
        Quaternion rotation = characterController.transform.rotation;

        float distanceFromCamra = 1.0f; // this for near camera

        Vector3 newPosition = position + direction * distanceFromCamra;
        newPosition.y += 0.2f;

        ReadOut.transform.rotation = rotation;
        ReadOut.transform.position = newPosition;

        double kmh = GetComponent<SmoothLocomotion>().MovementSpeed *3.6;
        textDistance.text = Math.Round(distanceTravelled).ToString() + " م || " + Math.Round(kmh) + " ﺱ/ﻢﻛ";
    }

    /// <summary>
    /// Enter and Stay both add with a Contains check, so each collider appears once, and a missed
    /// enter event is made up on the next stay.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (RegionList.Contains(other) == false) {
            RegionList.Add(other);
        }
    }

    /// <summary>
    /// Removing the collider here stops CheckRegions from counting it.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (RegionList.Contains(other))
        {
            RegionList.Remove(other);
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (RegionList.Contains(other) == false)
        {
            RegionList.Add(other);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Adds the straight-line step for this frame; lastPosition must be updated right after so
        // each step is counted once.
        distanceTravelled += Vector3.Distance(characterController.transform.position, lastPosition);
        lastPosition = characterController.transform.position;

        ShowDistance();
        // CheckRegions runs before the YouDead test, so entering the region unprotected shows the
        // message in the same frame.
        CheckRegions();

        if (YouDead) {
            ShowAlarmMsg();
        }

        if (InputBridge.Instance.LeftTrigger>0) {
            Debug.Log("LeftTrigger");
        }

        if (InputBridge.Instance.RightTrigger>0) {
            Debug.Log("RightTrigger");
        }

        if (InputBridge.Instance.BButtonDown)
        {
            Debug.Log("BButton");

            // The copy goes 1 unit ahead of the controller and 0.6 below its height, turned by
            // fixed X and Z angles plus the player's current yaw. Start deactivated objectToSpawn,
            // so each copy must be activated.
            Vector3 position = characterController.transform.position;
            Vector3 direction = characterController.transform.forward;

            float distanceFromCamra = 1.0f; // this for near camera

            Vector3 newPosition = position + direction * distanceFromCamra;

            newPosition.y = characterController.transform.position.y - 0.6f;

            var newObject = Instantiate(objectToSpawn, newPosition, Quaternion.identity);

            newObject.transform.Rotate(-88.553f,characterController.transform.eulerAngles.y,50.415f);

            newObject.SetActive(true);

            // Plays over the mission clip without stopping it, at the inspector volume.
            audioSource.PlayOneShot(clip,volume);
        }

        timeTotal += (Time.deltaTime);

        // Minutes and seconds are floored and not zero-padded, so 125 s shows as 2 : 5.
        if ((Time.frameCount % paus) == 0)
        {
            float minutes = Mathf.FloorToInt(timeTotal / 60);
            float seconds = Mathf.FloorToInt(timeTotal % 60);

            textInfo.text = "ﺖﻗﻮﻟﺍ " + minutes.ToString() + " : " + seconds.ToString();
        }

        if (InputBridge.Instance.XButtonDown)
        {
            SceneManager.LoadScene("Trans_between");
        }

        // A and Y change MovementSpeed and StrafeSpeed by 1 per press; StrafeSprintSpeed keeps the
        // 5 set in Start.
        if (InputBridge.Instance.AButtonDown)
        {
            GetComponent<SmoothLocomotion>().MovementSpeed = GetComponent<SmoothLocomotion>().MovementSpeed + 1;
            GetComponent<SmoothLocomotion>().StrafeSpeed = GetComponent<SmoothLocomotion>().StrafeSpeed + 1;
        }

        if (InputBridge.Instance.YButtonDown)
        {
            GetComponent<SmoothLocomotion>().MovementSpeed = GetComponent<SmoothLocomotion>().MovementSpeed - 1;
            GetComponent<SmoothLocomotion>().StrafeSpeed = GetComponent<SmoothLocomotion>().StrafeSpeed - 1;
            // Lower limit: if walking speed drops below 1, both speeds are reset to 1.
            if (GetComponent<SmoothLocomotion>().MovementSpeed < 1) {
                GetComponent<SmoothLocomotion>().MovementSpeed = 1;
                GetComponent<SmoothLocomotion>().StrafeSpeed = 1;
            }
        }
    }

    /// <summary>
    /// These collision callbacks only log the other object's name.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        Debug.Log("Collision detected with " + collision.gameObject.name);
    }

    private void OnCollisionStay(Collision collision)
    {
        Debug.Log("Collision is still happening with " + collision.gameObject.name);
    }

    private void OnCollisionExit(Collision collision)
    {
        Debug.Log("Collision ended with " + collision.gameObject.name);
    }

    /// <summary>
    /// Public setter for ProtectOK; it affects only later CheckRegions calls and does not undo
    /// YouDead.
    /// </summary>
    public void ChangeProtectionState(bool PState) {
        ProtectOK = PState;
    }


    /// <summary>
    /// Activates AlarmMsg and places it 1 unit ahead of the controller and 1 up, matching its
    /// rotation; it is called every frame once YouDead is set, so the message follows the player.
    /// </summary>
    void ShowAlarmMsg(){

        AlarmMsg.SetActive(true);

        Vector3 position = characterController.transform.position;
        Vector3 direction = characterController.transform.forward;
        Quaternion rotation = characterController.transform.rotation;

        float distanceFromCamra = 1.0f; // this for near camera

        Vector3 newPosition = position + direction * distanceFromCamra;
        newPosition.y += 1.0f;

        AlarmMsg.transform.rotation = rotation;
        AlarmMsg.transform.position = newPosition;

    }
}
