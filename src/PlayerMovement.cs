/*
 * Reads player 0's Rewired input each frame while the static ControlsAvailable_bool allows it. It
 * pushes the rigidbody in the stick direction, applies torque to turn it toward that direction,
 * and forwards Smash presses to PlayerSmashNAnimations, whose static hitting flag also slows the
 * movement.
 */
using UnityEngine;
using Rewired;

[RequireComponent(typeof(CharacterController))]

public class PlayerMovement : MonoBehaviour {
    [SerializeField]
    private PlayerSmashNAnimations SmashScript;
    [SerializeField]
    private Rigidbody PlayerRigidBody;

    private float PlayerSpeed;

    private float SpeedScaler;
    private Vector3 ForceDirection;

    private float TorqueTo;
    public float OppositeDirection;

    private int playerId;
    public static bool ControlsAvailable_bool;
    private Rewired.Player player;
    private Vector3 moveVector;
    private bool Smash;

    private bool RotateLeft_bool;
    private bool RotateRight_bool;
    private float RotationOffset;

    [SerializeField]
    private GameObject PlayerFollower_OBJ;

    private void Awake () {
        RotationOffset = 0f;
        PlayerSpeed = 45f;

        playerId = 0;

        // Only player id 0 is fetched; if that comes back null, GetInput retries every frame.
        player = ReInput.players.GetPlayer(playerId);
	}

    private void Update () {
        if (ControlsAvailable_bool == true) {
            GetInput();
            ProcessInput();
        }
	}

    private void GetInput () {
        if (player != null) {
            moveVector.x = player.GetAxis("MoveHorz");
            moveVector.y = player.GetAxis("MoveVert");

            // GetButtonDown is true only in the frame the button goes down, so one press gives one
            // SmashButton call.
            Smash = player.GetButtonDown("Smash");

            if (player.GetButtonDown("RotLeft")) {
                RotatePlayer_left_press();
            }
            if (player.GetButtonUp("RotLeft")) {
                RotatePlayer_left_release();
            }

            if (player.GetButtonDown("RotRight")) {
                RotatePlayer_right_press();
            }
            if (player.GetButtonUp("RotRight")) {
                RotatePlayer_right_release();
            }
        } else {
            player = ReInput.players.GetPlayer(playerId);
        }
    }

    private void ProcessInput () {
        if (moveVector.x != 0f || moveVector.y != 0f) {
            ForceDirection = new Vector3(moveVector.x, 0f, moveVector.y);
            // RotationOffset turns the input around the vertical axis by that many degrees.
            if (RotationOffset > 0f || RotationOffset < 0f) {
                ForceDirection = Quaternion.Euler(0f, RotationOffset, 0f) * ForceDirection;
            }

            // Movement drops to 30% while swinging, but keeps full speed while a tornado is
            // running.
            if (PlayerSmashNAnimations.PlayerIsHitting_bool == true && SmashScript.TornadoTime <= 0f) {
                SpeedScaler = 0.3f;
            } else {
                SpeedScaler = 1.0f;
            }

            // This runs every rendered frame, so the push is scaled to the share of a physics step.
            PlayerRigidBody.AddForce(ForceDirection * PlayerSpeed * SpeedScaler * Time.deltaTime / Time.fixedDeltaTime);

            // A threshold of 0.02 on the squared length means input shorter than about 0.14 still
            // moves the player but doesn't turn it.
            if (ForceDirection.sqrMagnitude >= 0.02f) {
                Vector2 PlayerForwardVector = -1 * new Vector2(PlayerRigidBody.transform.forward.x, PlayerRigidBody.transform.forward.z);

                // Vector2.Angle is unsigned (0 to 180 degrees), so the two comparisons below flip
                // its sign to pick the turn direction.
                TorqueTo = Vector2.Angle(new Vector2(ForceDirection.x, ForceDirection.z), PlayerForwardVector);
                if (ForceDirection.normalized.x > PlayerForwardVector.normalized.x) {
                    TorqueTo = TorqueTo * -1f;
                }
                if (-ForceDirection.normalized.z > PlayerForwardVector.normalized.y) {
                    TorqueTo = TorqueTo * -1f;
                }

                // This is the squared distance between the unit facing and the unit input
                // direction: 0 when aligned, 2 at a right angle, 4 when opposite. Torque is
                // applied only above 0.1, which is about 18 degrees off.
                OppositeDirection = ( new Vector2(PlayerRigidBody.transform.forward.x, PlayerRigidBody.transform.forward.z).normalized -  new Vector2(ForceDirection.x, ForceDirection.z).normalized).sqrMagnitude;
                if (OppositeDirection > 0.1f) {
                    // Scaling by frame time keeps the turn rate independent of frame rate.
                    PlayerRigidBody.AddTorque(0, Time.deltaTime * TorqueTo * 5550, 0);
                }
            }
        }

        if (Smash == true) {
            SmashScript.SmashButton();
        }

    }

    private void RotatePlayer_left_press () {
        RotateLeft_bool = true;
    }

    private void RotatePlayer_left_release () {
        RotateLeft_bool = false;
    }

    private void RotatePlayer_right_press () {
        RotateRight_bool = true;
    }

    private void RotatePlayer_right_release () {
        RotateRight_bool = false;
    }

}
