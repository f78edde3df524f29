/*
 * Sets up a random hazmat scenario when the scene starts, and returns to another scene on a key
 * press. Start picks one of four fire and spill combinations, then picks a sprite from HazClip and
 * shows the label at the same index in a fixed list of 11 names. Update loads the scene
 * "Trans_between" when P is pressed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class HazMat1 : MonoBehaviour
{
    public GameObject PlayerCtrl;
    public CharacterController characterController;

    private CharacterController characterController1;


    //HazMat directive Sign - random

    int ScenarioId;
    public Image m_Image;
    public GameObject Hazlbl;
    public GameObject Fire;
    public GameObject Spill;
    public Sprite[] HazClip;
    public string[] myStringArray;

    // Start is called before the first frame update
    void Start()
    {
        // Looks up the player's controller on PlayerCtrl or its children.
        characterController1 = PlayerCtrl.GetComponentInChildren<CharacterController>();



        //Initialize the array
        myStringArray = new string[11] { "Explosive", "Explosive", "Poison Gas", "Flammable Liquid", "Dangerous When Wet", "Spontaneously Combustible", "Oxidizer", "Organic Peroxide", "Combustible", "Fuel Oil", "Gasoline" };

        Debug.LogWarning("---");
        Debug.Log(HazClip.Length.ToString() + " : " + myStringArray.Length.ToString());

        //HazMat random selection
        ScenarioId = UnityEngine.Random.Range(1, 5);
        // Range excludes its upper bound, so ScenarioId is 1 to 4 and the default branch is not
        // reached.
        switch (ScenarioId)
        {
            // Case 1 shows neither hazard, 2 only the fire, 3 only the spill and 4 both.
            case 1: Fire.SetActive(false); Spill.SetActive(false); break;
            case 2: Fire.SetActive(true); Spill.SetActive(false); break;
            case 3: Fire.SetActive(false); Spill.SetActive(true); break;
            case 4: Fire.SetActive(true); Spill.SetActive(true); break;
            default: Fire.SetActive(true); Spill.SetActive(true); break;
        }

        //Hazard Range 1-12
        UnityEngine.Random.Range(1, 13);

        if (HazClip.Length > 0)
        {
            // Integer Range excludes its upper bound, so the index runs from 0 to HazClip.Length
            // minus 1. The same index picks the label, pairing each sprite with the name at its
            // position, so HazClip is expected to line up with the name list entry by entry.
            int randomIndex = UnityEngine.Random.Range(0, HazClip.Length);
            Sprite randomItem = HazClip[randomIndex];
            m_Image.sprite = randomItem;
            Hazlbl.GetComponent<TextMesh>().text = myStringArray[randomIndex];
        }
        else
        {
            // An empty HazClip leaves the image and the label as they were.
            Debug.LogWarning("The array 'items' is empty.");
        }


    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetKeyDown(KeyCode.P))
        {
  
            SceneManager.LoadScene("Trans_between");

        }

    }
}
