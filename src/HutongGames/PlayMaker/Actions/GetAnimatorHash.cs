/*
 * Converts a text name into the Animator's integer hash, stores it in an FSM int, and finishes in
 * the same frame it is entered.
 */
using System;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Animator")]
    [Tooltip("Hashes a string with the animator (used for states and variables)")]
    public class GetAnimatorHash : FsmStateAction
    {
        [RequiredField]
        [Tooltip("String to hash")]
        public FsmString stringData;

        [RequiredField]
        [UIHint(UIHint.Variable)]
        [Tooltip("The hash returned from the animator")]
        public FsmInt hashVar;

        public override void OnEnter()
        {
            DoAction();

            Finish();
        }

        private void DoAction()
        {
            // An empty string is stored as 0, the same value the getter actions treat as having no
            // cached hash.
            if (stringData.Value.Length == 0)
            {
                hashVar.Value = 0;
            }
            else
            {
                hashVar.Value = Animator.StringToHash(stringData.Value);
            }
        }
    }
}
