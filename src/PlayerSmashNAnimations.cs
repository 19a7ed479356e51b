/*
 * Drives the player's swing and tornado states. SmashButton and StartTornado enable the weapon
 * collider and trail, and the static PlayerIsHitting_bool tells other scripts a hit is under way.
 * Update switches the weapon off once that flag is false and ends the tornado after its ten
 * seconds; FixedUpdate feeds speed to the animator and toggles run particles.
 */
using UnityEngine;

public class PlayerSmashNAnimations : MonoBehaviour {
    [SerializeField]
    private Rigidbody PlayerRigidbody;
    [SerializeField]
    private Animator PlayerAnimator;
    [SerializeField]
    private ParticleSystem RunParticles;
    private float RunParticles_EmitFloat;
    private bool RunParticles_bool;

    /// <summary>
    /// This flag is shared by all instances, and PlayerMovement reads it to slow movement while
    /// hitting.
    /// </summary>
    public static bool PlayerIsHitting_bool;

    [SerializeField]
    private MeleeWeaponTrail MeeleeTrail_Script;
    [SerializeField]
    private GameObject WeaponOBJ;
    [SerializeField]
    private CapsuleCollider WeaponCollieder;
    public bool WeaponEmit_bool;

    public float TornadoTime;

    private float MusicDefaultVolume;
    private AudioObject TornadoSound;

    private void Start () {
        // The inspector emission rate is kept so FixedUpdate can restore it when running starts.
        RunParticles_EmitFloat = RunParticles.emissionRate;
        RunParticles.emissionRate = 0f;
        RunParticles_bool = false;

        if (PlayerRigidbody == null) {
            PlayerRigidbody = gameObject.GetComponent<Rigidbody>();
        }


        WeaponEmit_bool = false;
        WeaponCollieder.enabled = false;
        if (MeeleeTrail_Script == null) {
            MeeleeTrail_Script = WeaponOBJ.GetComponent<MeleeWeaponTrail>();
        }
        MeeleeTrail_Script.Emit = false;
    }
	
	private void Update () {
	    if (TornadoTime > 0f) {
            TornadoTime -= Time.deltaTime;
            // The flag is forced true every frame of the tornado, so the weapon stays live
            // throughout.
            PlayerIsHitting_bool = true;
            if (TornadoTime <= 0f) {
                StopTornado();
            }
        }

        if (WeaponEmit_bool == true && PlayerIsHitting_bool == false) {
            WeaponEmit_bool = false;
            WeaponCollieder.enabled = false;
            MeeleeTrail_Script.Emit = false;
        }
	}


    private void FixedUpdate () {
        // The animator receives the squared speed, not the speed.
        PlayerAnimator.SetFloat("PlayerVelocity", PlayerRigidbody.velocity.sqrMagnitude);
        // The bool limits emission changes to crossing the threshold of squared speed 1 (1 unit
        // per second), rather than setting the rate every step.
        if (PlayerRigidbody.velocity.sqrMagnitude > 1f && RunParticles_bool == false) {
            RunParticles_bool = true;
            RunParticles.emissionRate = RunParticles_EmitFloat;
        } else if (PlayerRigidbody.velocity.sqrMagnitude <= 1f && RunParticles_bool == true) {
            RunParticles_bool = false;
            RunParticles.emissionRate = 0f;
        }
    }

    public void SmashButton () {
        // The weapon is armed only when no hit is under way; further presses just set the
        // animation flag again.
        if (PlayerIsHitting_bool == false) {
            WeaponEmit_bool = true;
            WeaponCollieder.enabled = true;
            if (MeeleeTrail_Script == null) {
                MeeleeTrail_Script = WeaponOBJ.GetComponent<MeleeWeaponTrail>();
            }
            MeeleeTrail_Script.Emit = true;
        }

        PlayerIsHitting_bool = true;
        PlayerAnimator.SetBool("PlayerHit", true);
    }

    public void StartTornado () {
        // Volume is saved only when no tornado is running. Saving during one would capture the
        // muted value, and StopTornado would then restore silence.
        if (TornadoTime <= 0f) {
            MusicDefaultVolume = AudioController.GetCategoryVolume("Music");
            AudioController.SetCategoryVolume("Music", MusicDefaultVolume * 0f);
            PlayerAnimator.SetBool("Tornado", true);
            TornadoSound = AudioController.Play("TornadoSound");
        }

        if (PlayerIsHitting_bool == false) {
            WeaponEmit_bool = true;
            WeaponCollieder.enabled = true;
            if (MeeleeTrail_Script == null) {
                MeeleeTrail_Script = WeaponOBJ.GetComponent<MeleeWeaponTrail>();
            }
            MeeleeTrail_Script.Emit = true;
        }

        // Calling this again while a tornado runs resets the countdown to the full ten seconds.
        TornadoTime = 10f;
    }

    public void StopTornado () {
        TornadoTime = 0f;
        AudioController.SetCategoryVolume("Music", MusicDefaultVolume);
        PlayerAnimator.SetBool("Tornado", false);
        // This relies on StartTornado having run first, because TornadoSound and
        // MusicDefaultVolume are set only there.
        TornadoSound.Stop();
    }
}
