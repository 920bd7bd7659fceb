/*
 * Takes an instance from AssetCache through the configuration object's CachedObject, calls Restore
 * on it, stores its game object in gameObjectVar, and finishes in the same frame.
 */
using D2.Actors;
using Lornedor.Caches;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("D2")]
    [Tooltip("Spawn an enemy we alrady have a configuration for")]
    public class SpawnEnemy : FsmStateAction
    {
        [RequiredField]
        [UIHint(UIHint.GameObject)]
        [Tooltip("Enemy configuration")]
        public FsmGameObject configuration;

        [RequiredField]
        [UIHint(UIHint.GameObject)]
        [Tooltip("Object to store")]
        public FsmGameObject gameObjectVar;

        private CachedObject _o;

        public override void OnEnter()
        {
            // Unity's bool conversion treats a destroyed configuration object as missing too.
            _o = configuration.Value ? configuration.Value.GetComponent<CachedObject>() : null;

            if (_o != null)
            {
                var c = (CachedObject) AssetCache.Retrieve(_o);
                // A null from the cache clears the variable; a configuration without a
                // CachedObject leaves it untouched.
                gameObjectVar.Value = c == null ? null : c.gameObject;

                if (c != null)
                {
                    c.Restore();
                }
            }

            Finish();
        }
    }
}
