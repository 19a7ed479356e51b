/*
 * Applies hits from a weapon collider while the player's static hitting flag is set. A collision
 * with a rigidbody plays a hit sound. An object with HP_DMG_SCORE_Component that is not
 * momentarily invincible also gives score, spawns particles, is damaged and is pushed away from
 * the contact.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WeaponHitsSomething : MonoBehaviour {
    public float WeaponForceAmount;
    public int WeaponDamageAmount;
    float NormalTimeScale;
    GameObject CameraRootOBJ;
    HP_DMG_SCORE_Component HPDamage_Script;

    void Start () {
        // Saved so that Pause can restore the scale it found at start.
        NormalTimeScale = Time.timeScale;
    }

    void Update () {
    }

    void OnCollisionEnter(Collision Coll) {
        if (PlayerSmashNAnimations.PlayerIsHitting_bool) {
            Debug.Log("WeaponHit " + Coll.gameObject.name);
            if (Coll.rigidbody != null) {
                AudioController.Play("WPN_HitDefault");

                //Damage The Enemy
                HPDamage_Script = Coll.gameObject.GetComponent<HP_DMG_SCORE_Component>();
                if (HPDamage_Script != null) {
                    if (HPDamage_Script.MomentaryInvinsibility <= 0) {
                        GameScore.IGotScore(100, Coll.contacts[0].point);

                        // The force is the contact normal reversed and scaled by
                        // WeaponForceAmount.
                        Vector3 ForceVector = Coll.contacts[0].normal * -WeaponForceAmount;
                        ParticleManager.SpawnHitParticlesHere(Coll.contacts[0].point, 0);
                        Coll.rigidbody.AddForce(ForceVector);
                        HPDamage_Script.DamageMe(WeaponDamageAmount);
                    }
                }

                // Checked separately, so a Human that also takes damage gets both pushes; with
                // WeaponForceAmount 500, this push alone is 1000 along the reversed normal.
                if (Coll.gameObject.CompareTag("Human")) {
                    Vector3 ForceVector = Coll.contacts[0].normal * -WeaponForceAmount * 2;
                    ParticleManager.SpawnHitParticlesHere(Coll.contacts[0].point, 0);
                    Coll.rigidbody.AddForce(ForceVector);
                }
            }
        }
    }

    void HitPause() {
        StartCoroutine("Pause", 0.05f);

        if (CameraRootOBJ == null) {
            CameraRootOBJ = GameObject.FindGameObjectWithTag("SceneToScene");
        }
    }

    private IEnumerator Pause(float p) {
        Time.timeScale = 0.1f;

        // Measured in real time because scaled time runs at a tenth of its speed during the pause.
        float pauseEndTime = Time.realtimeSinceStartup + p;
        while (Time.realtimeSinceStartup < pauseEndTime) {
            yield return 0;
        }
        Time.timeScale = NormalTimeScale;
    }
}
