/*
 * Keeps a light object's active state matching the ToggleLight checkbox, in edit mode as well as
 * in play mode because of ExecuteInEditMode. Start and Update both copy the flag onto LightSource,
 * so a change in the Inspector shows at the next update.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LightToggle : MonoBehaviour
{
    [Header("Light Settings")]
    [Tooltip("Toggles The Source Light On/Off")]
    public bool ToggleLight;
    [Tooltip("The Objects Light Source")]
    public GameObject LightSource;

    private void Start()
    {
        if (ToggleLight == true)
        {
            //Register Light On
            LightSource.SetActive(true);
        }
        if (ToggleLight == false)
        {
            //Register Light Off
            LightSource.SetActive(false);
        }
    }

    private void Update()
    {
        if (ToggleLight == true)
        {
            //Register Light On
            LightSource.SetActive(true);
        }
        if (ToggleLight == false)
        {
            //Register Light Off
            LightSource.SetActive(false);
        }
    }

}
