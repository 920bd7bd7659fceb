/*
 * Copies a named float from the owner's data store into a state machine variable when the state is
 * entered. CacheTarget resolves the entry through NamedFloat.Find, which adds a DataStore and the
 * entry when either is missing, so reading an unknown name yields 0.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions {
    [ActionCategory("Data")]
    [Tooltip("Gets float value from data store. Once reference is retrieved from data store, reference is persistent for the life of the owner")]
    public class GetFloatData : LornedorFsmAction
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
                // Without everyFrame, the state finishes right after the single copy.
                Finish();
            }
        }
        
        private void DoAction()
        {
            variable.Value = cachedObject.Value;
        }

        protected override void CacheTarget(GameObject target) {
            // If the name already holds an integer, Find returns a new float that is not kept in
            // the store, so reads give 0.
            cachedObject = D2.Data.NamedFloat.Find(referenceName, target);
        }
    }
}
