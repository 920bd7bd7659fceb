/*
 * Loads a scene additively in the background and announces it through three static subscriptions:
 * began, progress and ended. Load spawns a GameObject carrying this component and calls Begin, and
 * Update then polls the operation each frame, publishing progress, until it is done.
 */
using UnityEngine;

[AddComponentMenu("Scripts/AsyncLoader")]
public class AsyncLoader : MonoBehaviour
{
	public static Subscription Event_LoaderBegan = new Subscription();
	public static Subscription Event_LoaderProgress = new Subscription();
	public static Subscription Event_LoaderEnded = new Subscription();

	public static float Progress = 0.0f;

	private AsyncOperation asyncLoader;

	private float _progress;
	public float progress
	{
		set
		{
			// Equal values return early, so progress is only published when it changes.
			if (_progress == value)
				return;

			_progress = value;

			Progress = value;

			Event_LoaderProgress.Publish(_progress);
		}
		get
		{
			return _progress;
		}
	}

	public static void Load(string sceneName)
	{
		if (sceneName.Length <= 0)
			return;

		AsyncLoader loader = new GameObject("Scene Loader").AddComponent<AsyncLoader>();

		loader.Begin(sceneName, true);
	}

	void Awake()
	{
	}

	void Start()
	{
	}

	void Update()
	{
		if (asyncLoader == null)
			return;

		progress = asyncLoader.progress;

		if (!asyncLoader.isDone) 
			return;

		// Disabling stops Update, so the ended event is published once per load.
		enabled = false;

		Event_LoaderEnded.Publish();

		asyncLoader = null;
	}

	public void Begin(string sceneName, bool startWhenReady)
	{
		if (sceneName.Length <= 0)
			return;

		Event_LoaderBegan.Publish();

		asyncLoader = Application.LoadLevelAdditiveAsync(sceneName);

		if (asyncLoader == null)
			return;

		asyncLoader.allowSceneActivation = startWhenReady;
	}
}
