// Stand-in for the PlayMakerFSM component (plug-in not available here): only the members the game calls.
using HutongGames.PlayMaker;
using UnityEngine;

/// <summary>
/// Runs one Fsm on its GameObject: the start state on Start, actions on Update and LateUpdate.
/// </summary>
public class PlayMakerFSM : MonoBehaviour
{
	/// <summary>
	/// The engine copies this struct as is when instantiating, so a copy knows the machine it was made from.
	/// </summary>
	private struct Source
	{
		public Fsm fsm;
	}

	private readonly Fsm fsm;
	[SerializeField] private Source source;

	public PlayMakerFSM ()
	{
		fsm = new Fsm { owner = this };
		source.fsm = fsm;
	}

	public Fsm Fsm { get { return fsm; } }

	public void SendEvent (string eventName)
	{
		fsm.Event(eventName);
	}

	/// <summary>
	/// Sends the event to every enabled PlayMakerFSM on an active object.
	/// </summary>
	public static void BroadcastEvent (string eventName)
	{
		foreach (PlayMakerFSM f in FindObjectsOfType<PlayMakerFSM>()) if (f.enabled) f.SendEvent(eventName);
	}

	private void Awake ()
	{
		if (source.fsm == fsm) return;
		fsm.CopyFrom(source.fsm);
		source.fsm = fsm;
	}

	private void Start ()
	{
		fsm.Start();
	}

	private void Update ()
	{
		fsm.Tick(false);
	}

	private void LateUpdate ()
	{
		fsm.Tick(true);
	}
}
