/*
 * Gives a destructible object hit points. DamageMe subtracts the damage, plays a punch-scale tween
 * and restarts a half-second invincibility countdown that Update runs down. Once HP reaches zero
 * or below, DestroyMe plays a sound, spawns particles, reports the score and removes the object.
 */
using UnityEngine;

public class HP_DMG_SCORE_Component : MonoBehaviour {
    public int HP;
    public int MyScoreValue;

    public float MomentaryInvinsibility;

    [SerializeField]
    private Rigidbody MyRigidbody;
    private bool SleepingRigidbody;

    private GameObject PreviousInstantiation;



	private void Start () {
        if (MyRigidbody == null) {
            MyRigidbody = gameObject.GetComponent<Rigidbody>();
        }

        SleepingRigidbody = true;
        // Sleeping the body keeps it out of the simulation until something wakes it.
        MyRigidbody.Sleep();
	}


    private void Update () {
        if (MomentaryInvinsibility > 0f) {
            MomentaryInvinsibility -= Time.deltaTime;
        }
	}


    public void DamageMe (int DamageAmount) {
        MomentaryInvinsibility = 0.5f;

        LeanTween.scale(gameObject, new Vector3(0.3f, 0.3f, 0.3f), 0.45f).setEase(LeanTweenType.punch);

        HP -= DamageAmount;

        // Example: an object with HP 3 hit for 2 is left with 1; a second hit of 2 gives -1, which
        // destroys it.
        if (HP <= 0) {
            DestroyMe();
        }
    }

    private void DestroyMe () {
        AudioController.Play("Destroyed");

        // Index 1 makes ParticleManager emit a 30-particle burst.
        ParticleManager.SpawnHitParticlesHere(gameObject.transform.position, 1);

        GameScore.IGotScore(MyScoreValue, gameObject.transform.position);

        Destroy(gameObject);
    }

}
