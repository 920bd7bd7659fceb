/*
 * Label that shows one currency's total, found by its type in Awake, and redraws through the base
 * text monitor whenever that currency's total-changed subscription publishes.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Lornedor/Labels/Currency")]
public class NGUI_Currency : NGUI_TextMonitor
{
	public Currency.Types currencyType;
	
	private Currency currency;

	public string formatter = "#,##0";

	void Awake()
	{
		// This Awake hides the base one, so it assigns the subscription first and then calls
		// NGUI_TextMonitor_Awake, which registers Refresh and may refresh at once.
		currency = Currency.Find(currencyType);
		subscription = currency.event_TotoalChanged;
		
		NGUI_TextMonitor_Awake();
	}
	
	protected override string subscriptionText
	{
		get
		{
			// For example, a total of 1234567 with "#,##0" shows as 1,234,567 under the current
			// culture.
			return currency.total.ToString(formatter);
		}
	}
}
