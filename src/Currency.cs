/*
 * Keeps one saved balance for each currency type and lets callers spend from it through
 * transactions. The static constructor builds one Currency for every Types value. Each Currency
 * loads its balance from PlayerPrefs under the enum name, then saves and publishes
 * event_TotoalChanged whenever total changes. A Transaction looks up its Currency when it is
 * created. The static Curret slot holds one pending transaction, which CurrentComfirm or
 * CurrentCancel resolves and then clears.
 */
using UnityEngine;
using System.Collections.Generic;

public class Currency
{
	public enum Types { Cash, Ears }

	public class Transaction
	{
		public Currency.Types type;
		public int cost;
		public System.Action<bool> eventComplete;

		public string error = string.Empty;

		private Currency currency;

		public Transaction(Currency.Types type, int cost, System.Action<bool> eventComplete)
		{
			this.type = type;
			this.cost = cost;
			this.eventComplete = eventComplete;
			
			this.currency = Currency.Find(type);
		}

		private static Transaction _Curret = null;
		public static Subscription Event_CurrentChanged = new Subscription();
		public static Transaction Curret
		{
			get 
			{
				return _Curret; 
			}
			set
			{
				if(_Curret == value) return;

				_Curret = value;
				Event_CurrentChanged.Publish();
			}
		}

		public static void CurrentComfirm()
		{
			if(Curret == null) return;
			if(!Curret.Confirm())
			{
			}
			Curret = null;
		}

		public static void CurrentCancel()
		{
			if(Curret == null) return;
			Curret.Cancel();
			Curret = null;
		}

		public bool Confirm()
		{
			bool success = false;
			// Equal balance and cost succeed: total 10 with cost 10 leaves 0. Total 10 with cost
			// 15 leaves the balance alone and sets error.
			if(currency.total >= this.cost)
			{
				currency.total -= cost;
				success = true;
			}
			else
			{
				this.error = "Not enough to purchase";
			}
			
			// The callback runs before Confirm returns, and so before CurrentComfirm clears
			// Curret; inside the callback this transaction is still current.
			if(this.eventComplete != null) this.eventComplete(success);
			return success;
		}

		public void Cancel()
		{
			if(this.eventComplete != null) this.eventComplete(false);
		}
	}

	#region Database
	private static Dictionary<Currency.Types, Currency> _Table;
	static Currency()
	{
		_Table = new Dictionary<Currency.Types, Currency>();
		
		Currency.Types[] types = System.Enum.GetValues(typeof(Currency.Types)) as Currency.Types[];
		foreach(Currency.Types type in types)
		{
			_Table.Add(type, new Currency(type));
		}
	}

	public static Currency Find(Currency.Types type)
	{
		Currency currency = null;
		_Table.TryGetValue(type, out currency);
		return currency;
	}
	#endregion

	public Currency.Types type;
	private int _total;
	public Subscription event_TotoalChanged = new Subscription();
	public int total
	{
		get
		{ 
			return this._total;
		}
		set
		{
			if(this._total == value) return;
			if(_total < 0 && value <= 0) return;

			this._total = value;

			// A negative value is raised to 0 before saving: assigning -5 to a balance of 3 saves
			// 0 and publishes the change.
			if(_total < 0) _total = 0;

			DatabaseSave();

			this.event_TotoalChanged.Publish();
		}
	}

	public Currency(Currency.Types type)
	{
		this.type = type;

		DatabaseRestore();
	}

	private void DatabaseSave()
	{
		PlayerPrefs.SetInt(type.ToString(), this._total);
	}

	private void DatabaseRestore()
	{
		// This goes through the setter, so a stored non-zero value is written back and published.
		// A stored 0 equals the initial field, so it changes nothing.
		this.total = PlayerPrefs.GetInt(type.ToString(), 0);
	}
}
