/*
 * Writes a state machine float into the named entry of the owner's data store when the state is
 * entered. NamedFloat.Find returns the stored instance, so a GetFloatData that uses the same name
 * on the same object sees the written value.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions {
    [ActionCategory("Data")]
    [Tooltip("Sets float value from data store. Once reference is retrieved from data store, reference is persistent for the life of the owner")]
    public class SetFloatData : LornedorFsmAction
    {
        [RequiredField]
        public FsmOwnerDefault gameObject;

        [Tooltip("Reference name of the variable in the data store")]
        public string referenceName = "Default";

        [UIHint(UIHint.Variable)]
        public FsmFloat variable;

        [Tooltip("Repeat every frame while the state is active.")]
        public bool everyFrame;

        private D2.Data.NamedFloat cachedObject;
        
        public override void Reset()
        {
            gameObject = null;
            everyFrame = false;
        }
        
        public override void OnEnter()
        {
            if(TargetValid(Fsm.GetOwnerDefaultTarget(gameObject))) {
                DoAction();
            }

            if (!everyFrame)
            {
                Finish();
            }
        }
        
        private void DoAction()
        {
            // Writes straight into the shared entry; no separate step is needed to publish it.
            cachedObject.Value = variable.Value;
        }

        protected override void CacheTarget(GameObject target) {
            // When an integer entry already holds the name, Find returns a detached float and the
            // write is not stored.
            cachedObject = D2.Data.NamedFloat.Find(referenceName, target);
        }
    }
}
