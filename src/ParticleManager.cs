/*
 * Gives static access to hit particles. Awake publishes the inspector-set systems and this
 * transform in static fields, so it must run before any call. SpawnHitParticlesHere then moves
 * that transform to the given point and emits from the system picked by index.
 */
using UnityEngine;

public class ParticleManager : MonoBehaviour {
    [SerializeField]
    private ParticleSystem[] ParticleSystems_holder;
    public static ParticleSystem[] ParticleSystems_static;

    public static Transform MyTransform;
    /// <summary>
    /// This is the cooldown for index 0, and Update counts it down every frame.
    /// </summary>
    public static float HumanParticle_OffTime;

    private void Awake () {
        MyTransform = transform;
        ParticleSystems_static = ParticleSystems_holder;
    }

    private void Start () {

    }
	
	private void Update () {
	    if (HumanParticle_OffTime >= 0f) {
            HumanParticle_OffTime -= Time.deltaTime;
        }
	}

    public static void SpawnHitParticlesHere (Vector3 Position, int WhatParticles) {
        MyTransform.position = Position;
        // Index 1 emits 30 particles and index 2 emits 20; any other index emits nothing.
        if (WhatParticles == 0) {
            // Index 0 emits one particle about every 0.1 s at most. For example, a call 0.05 s
            // after the last emission finds 0.05 left and does nothing.
            if (HumanParticle_OffTime <= 0f) {
                HumanParticle_OffTime += 0.1f;
                ParticleSystems_static[WhatParticles].Emit(1);
            }
        } else if (WhatParticles == 1) {
            ParticleSystems_static[WhatParticles].Emit(30);
        } else if (WhatParticles == 2) {
            ParticleSystems_static[WhatParticles].Emit(20);
        }
    }

}
