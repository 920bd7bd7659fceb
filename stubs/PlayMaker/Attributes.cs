// Stand-in for HutongGames.PlayMaker's action attributes (plug-in not available here): editor markers only, the game only declares them.
using System;

namespace HutongGames.PlayMaker
{
	public enum ActionCategory
	{
		Logic,
		Physics,
		ScriptControl,
		Time,
		Transform,
	}

	public enum UIHint
	{
		GameObject,
		Layer,
		Variable,
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActionCategoryAttribute : Attribute
	{
		public ActionCategoryAttribute (string category) { }

		public ActionCategoryAttribute (ActionCategory category) { }
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class TooltipAttribute : Attribute
	{
		/// <summary>
		/// The text is dropped in this stub, unlike PlayMaker's attribute, which keeps it for the
		/// editor to show.
		/// </summary>
		public TooltipAttribute (string text) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RequiredFieldAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class CheckForComponentAttribute : Attribute
	{
		public CheckForComponentAttribute (Type type) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class UIHintAttribute : Attribute
	{
		public UIHintAttribute (UIHint hint) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class ActionSectionAttribute : Attribute
	{
		public ActionSectionAttribute (string section) { }
	}
}
