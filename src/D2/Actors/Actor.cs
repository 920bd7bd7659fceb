/*
 * Empty abstract base that Enemy and Player derive from, adding no members of its own.
 */
using Lornedor;
using HutongGames.PlayMaker.Actions;

namespace D2.Actors
{
    public abstract class Actor : eMonobehaviour
    {
    }
}
