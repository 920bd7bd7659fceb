/*
 * Keeps the static Active list in step with which Enemy components are enabled: enabling adds the
 * component and disabling or destroying removes it. The _isActive flag makes both steps
 * idempotent, so the OnDestroy call that follows OnDisable removes nothing twice and no duplicate
 * entries appear.
 */
using System.Collections.Generic;
using Lornedor;
using UnityEngine;

namespace D2.Actors
{
    [AddComponentMenu("D2/Actors/Enemy")]
    public class Enemy : Actor
    {
        public static List<Enemy> Active = new List<Enemy>();

        private bool _isActive;

        private void OnEnable()
        {
            Activate();
        }

        private void OnDisable()
        {
            Deactivate();
        }

        private void OnDestroy()
        {
            Deactivate();
        }

        private void Activate()
        {
            if (_isActive)
            {
                return;
            }

            _isActive = true;

            Active.Add(this);
        }

        private void Deactivate()
        {
            if (!_isActive)
            {
                return;
            }

            Active.Remove(this);

            _isActive = false;
        }
    }
}
