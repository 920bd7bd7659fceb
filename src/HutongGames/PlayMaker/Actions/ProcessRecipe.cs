/*
 * PlayMaker action that calls Process on the RecipeProcessor of its target object when the state
 * is entered.
 */
using D2.Inventory.UI;
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("D2"), Tooltip("Processes a recipe if the resources are met")]
    public class ProcessRecipe : LornedorFsmAction
    {
        [CheckForComponent(typeof (RecipeProcessor)), RequiredField]
        public FsmOwnerDefault gameObject;

        [Tooltip("Repeat every frame while the state is active.")]
        public bool everyFrame;

        private RecipeProcessor cachedObject;

        public override void Reset()
        {
            gameObject = null;
            everyFrame = false;
        }

        public override void OnEnter()
        {
            // DoAction runs only for a target that passes TargetValid, and does nothing if no
            // RecipeProcessor was cached.
            if (TargetValid(Fsm.GetOwnerDefaultTarget(gameObject)))
                DoAction();

            // With everyFrame set, the action stays active instead of finishing.
            if (everyFrame)
                return;

            Finish();
        }
        
        private void DoAction()
        {
            if (cachedObject == null) 
                return;

            cachedObject.Process();
        }

        /// <summary>
        /// Sets the cache to the target's RecipeProcessor, or to null when there is no target.
        /// </summary>
        protected override void CacheTarget(GameObject target)
        { cachedObject = target == null ? null : target.GetComponent<RecipeProcessor>(); }
    }
}
