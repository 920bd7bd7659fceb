/*
 * Label that shows the current currency transaction, either its cost as a formatted number or its
 * currency type name, and redraws when the current transaction changes.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Lornedor/Labels/Transaction")]
public class NGUI_Transaction : NGUI_TextMonitor
{
	public enum Type
	{
		Currency,
		Cost
	}
	
	public Type type = Type.Cost;

	public string formatter = "#,##0";

	void Awake()
	{
		// This is a static transaction event, and it is assigned before the base helper so that
		// Refresh gets registered.
		subscription = Currency.Transaction.Event_CurrentChanged;
		
		NGUI_TextMonitor_Awake();
	}
	
	protected override string subscriptionText
	{
		get
		{
			switch (type)
			{
			case Type.Cost:
				// With no current transaction, Cost shows zero in the same format ("0" with the
				// default) and Currency shows an empty string.
				return (Currency.Transaction.Curret == null) ? 0.ToString(formatter) : Currency.Transaction.Curret.cost.ToString(formatter);
			case Type.Currency:
				return (Currency.Transaction.Curret == null) ? System.String.Empty : Currency.Transaction.Curret.type.ToString();
			default:
				return System.String.Empty;
			}
		}

	}
}
