/*
 * On each hit, passes the damage unchanged to the static DamageParticleMonitor.Add.
 */
using UnityEngine;

namespace D2 {
    [AddComponentMenu("D2/Damage/Particle Emitter")]
    public class DamageParticleEmitter : DamageReceiver {
        protected override void TakesDamage(Damage damage) {
            DamageParticleMonitor.Add(damage);
        }
    }
}
