/*
 * PlayMaker action that creates a craft recipe's own item and all its resource items, handing each
 * to Limbo.Consume.
 */
using D2.Inventory.Blueprinting;
using D2.Inventory.UI;
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("D2"), Tooltip("Spawns all items needed to craft item")]
    public class SpawnCraftableItem : LornedorFsmAction
    {
        [RequiredField, CheckForComponent(typeof(CraftRecipe))]
        public FsmOwnerDefault gameObject;

        private CraftRecipe cachedObject;

        public override void OnEnter()
        {
            if (TargetValid(Fsm.GetOwnerDefaultTarget(gameObject)))
                DoAction();

            Finish();
        }

        private void DoAction()
        {
            if (cachedObject == null)
                return;

            CreateItem(cachedObject);

            // Each resource adds amount items: amount 3 yields three separate items, and amount 0
            // yields none.
            foreach (Blueprint.Resource r in cachedObject.resources)
                for (int i = 0; i < r.amount; i++)
                    CreateItem(r.blueprint);
        }

        /// <summary>
        /// Each call builds a fresh Item from the blueprint.
        /// </summary>
        private void CreateItem(Blueprint blueprint)
        {
            Limbo.Consume(blueprint.CreateItem());
        }

        /// <summary>
        /// Caches the target's CraftRecipe blueprint component, or null when there is no target.
        /// </summary>
        protected override void CacheTarget(GameObject target)
        { cachedObject = target == null ? null : target.GetComponent<CraftRecipe>(); }
    }
}
