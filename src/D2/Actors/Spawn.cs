/*
 * Empty abstract base for spawn components, declaring no members of its own.
 */
using Lornedor;
using UnityEngine;

namespace D2.Actors
{
    public abstract class Spawn : eMonobehaviour
    {
    }
}
