using UnityEngine;

namespace GARRIREX
{
    /// <summary>
    /// Moves the player's CharacterController by the thumbstick: Vertical along its forward at
    /// MovementSpeed, Horizontal along its right at StrafeSpeed, in metres per second.
    /// </summary>
    public class SmoothLocomotion : MonoBehaviour
    {
        public float MovementSpeed = 1f;
        public float StrafeSpeed = 1f;
        public float StrafeSprintSpeed = 1f;

        CharacterController characterController;

        void Start()
        {
            characterController = GetComponentInChildren<CharacterController>();
        }

        void Update()
        {
            Vector3 motion = characterController.transform.forward * (Input.GetAxis("Vertical") * MovementSpeed)
                + characterController.transform.right * (Input.GetAxis("Horizontal") * StrafeSpeed);
            characterController.Move(motion * Time.deltaTime);
        }
    }
}
