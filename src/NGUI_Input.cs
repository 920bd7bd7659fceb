using System.Collections.Generic;

/// <summary>
/// Named axes and buttons that the on-screen controls write and the touch input reads; the tables
/// are separate from VirtualInput's. Find creates an entry on first request, so writer and reader
/// share it whichever asks first.
/// </summary>
public static class NGUI_Input
{
	public class Axis
	{
		public float value;
	}

	public class Button
	{
		private bool _value;

		/// <summary>
		/// Setting true over false marks the press in valueDown; the next set clears it.
		/// </summary>
		public bool value
		{
			get { return _value; }
			set
			{
				valueDown = value && !_value;
				_value = value;
			}
		}

		public bool valueDown { get; private set; }
	}

	private static Dictionary<string, Axis> _Axes = new Dictionary<string, Axis>();
	private static Dictionary<string, Button> _Buttons = new Dictionary<string, Button>();

	public static Axis FindAxis(string name)
	{
		Axis axis;
		if (!_Axes.TryGetValue(name, out axis))
		{
			axis = new Axis();
			_Axes.Add(name, axis);
		}
		return axis;
	}

	public static Button FindButton(string name)
	{
		Button button;
		if (!_Buttons.TryGetValue(name, out button))
		{
			button = new Button();
			_Buttons.Add(name, button);
		}
		return button;
	}
}
