using D2.Data;
using UnityEngine;
using Xunit;

public class ServicesTests : GameTest
{
	/// <summary>
	/// J25: a confirmed transaction deducts and saves the total; a cancelled or unaffordable one does not.
	/// </summary>
	[Fact]
	public void TransactionConfirmDeductsAndSavesCancelDoesNot ()
	{
		Currency cash = Currency.Find(Currency.Types.Cash);
		cash.total = 10;
		bool? result = null;
		Currency.Transaction.Curret = new Currency.Transaction(Currency.Types.Cash, 4, ok => result = ok);
		Currency.Transaction.CurrentCancel();
		Assert.Equal(false, result);
		Assert.Equal(10, cash.total);

		Currency.Transaction.Curret = new Currency.Transaction(Currency.Types.Cash, 4, ok => result = ok);
		Currency.Transaction.CurrentComfirm();
		Assert.Equal(true, result);
		Assert.Null(Currency.Transaction.Curret);
		Assert.Equal(6, cash.total);
		PlayerPrefs.Reload();
		Assert.Equal(6, PlayerPrefs.GetInt("Cash"));

		Currency.Transaction tooDear = new Currency.Transaction(Currency.Types.Cash, 7, ok => result = ok);
		Assert.False(tooDear.Confirm());
		Assert.Equal(6, cash.total);
	}

	/// <summary>
	/// J28: Lornedor.Event and Subscription call their subscribers and skip unsubscribed ones.
	/// </summary>
	[Fact]
	public void EventsDeliverToSubscribersOnly ()
	{
		int calls = 0, plain = 0;
		float got = 0;
		Lornedor.Event e = new Lornedor.Event();
		Lornedor.Event.Delegate count = () => calls++;
		e.Subscribe(count);
		e.Trigger();
		e.Unsubscribe(count);
		e.Trigger();
		Assert.Equal(1, calls);

		Subscription s = new Subscription();
		Subscription.FloatDelegate take = f => got = f;
		s.Subscribe(take);
		s.Subscribe(() => plain++);
		s.Publish(2.5f);
		s.Unsubscribe(take);
		s.Publish(7f);
		Assert.Equal(2.5f, got);
		Assert.Equal(2, plain);
	}

	/// <summary>
	/// J33: NamedFloat.Find creates a value on an object once and finds the same one again.
	/// </summary>
	[Fact]
	public void NamedFloatFindCreatesThenFinds ()
	{
		GameObject holder = new GameObject("Holder");
		NamedFloat.Find("speed", holder).Value = 3;
		Assert.Equal(3, NamedFloat.Find("speed", holder).Value);
		Assert.NotNull(holder.GetComponent<DataStore>());
		Assert.Equal(0, NamedFloat.Find("speed", new GameObject("Other")).Value);
	}
}
