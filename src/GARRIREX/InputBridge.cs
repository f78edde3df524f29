using UnityEngine;

namespace GARRIREX
{
    /// <summary>
    /// Reads the controllers once a frame through Unity's Input, so every script sees the same
    /// state; A, B, X and Y arrive as joystick buttons 0 to 3, each press for one frame.
    /// </summary>
    public class InputBridge : MonoBehaviour
    {
        public static InputBridge Instance;

        public bool AButtonDown, BButtonDown, XButtonDown, YButtonDown;
        public float LeftTrigger, RightTrigger;

        void Awake()
        {
            Instance = this;
        }

        void Update()
        {
            AButtonDown = Input.GetKeyDown(KeyCode.JoystickButton0);
            BButtonDown = Input.GetKeyDown(KeyCode.JoystickButton1);
            XButtonDown = Input.GetKeyDown(KeyCode.JoystickButton2);
            YButtonDown = Input.GetKeyDown(KeyCode.JoystickButton3);
            LeftTrigger = Input.GetAxis("LeftTrigger");
            RightTrigger = Input.GetAxis("RightTrigger");
        }
    }
}
