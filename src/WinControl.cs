using UnityEngine;
using UnityEngine.UI; 


public class WinControl : MonoBehaviour
{
    public Text LabelToUpdate;

    public WindZone WZ;
    public GameObject WindDir;
    public GameObject Propeller;
    public GameObject Propeller2;

    // Start is called before the first frame update
    void Start()
    {
        
    }


    // Update is called once per frame
    void Update()
    {
        // Spins 180 degrees per second per unit of windMain, independent of frame rate; windMain 2
        // gives 360 degrees per second.
        Vector3 newRot = new Vector3(0, 0, 180 * WZ.windMain * Time.deltaTime);
        Propeller.transform.Rotate(newRot);
    }

    public void UpdateSliderText(float sliderValue)
    {
        LabelToUpdate.text = sliderValue.ToString();
    }

    public void UpdateDirection(float sliderValue)
    {
        // this block of code adjusts the wind direction
        Vector3 newRot0 = new Vector3(0, (int)sliderValue, 0);
        // The int cast truncates, so a slider value of 45.9 sets a 45 degree wind heading.
        WZ.transform.eulerAngles = newRot0;

        // this block of code adjusts the wind arrow direction
        WindDir.transform.Rotate(newRot0);
        // Setting eulerAngles last makes the arrow's final heading absolute, matching the wind
        // zone.
        WindDir.transform.eulerAngles = newRot0;
    }


}
