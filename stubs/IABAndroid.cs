// Stand-in for the IABAndroid in-app billing plug-in. It answers unpaid: a purchase fails with an
// error message and a restore finds no purchase. Only a test's own call (answer, owned: internal,
// seen by the tests alone) can make it answer otherwise. Answers come a second later, as events.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class IABAndroid
{
	internal enum Answer { Unpaid, Paid, Cancelled }

	internal static Answer answer = Answer.Unpaid;
	internal static readonly List<string> owned = new List<string>();

	public static event Action<string> PurchaseSucceeded;
	public static event Action<string> PurchaseFailed;
	public static event Action<string> PurchaseCancelled;
	public static event Action<string> RestoreSucceeded;
	public static event Action<string> RestoreFailed;

	public static void purchaseProduct(string productId)
	{
		Host.Later(1f, delegate
		{
			if (answer == Answer.Paid)
			{
				owned.Add(productId);
				Raise(PurchaseSucceeded, productId);
			}
			else if (answer == Answer.Cancelled) Raise(PurchaseCancelled, productId);
			else Raise(PurchaseFailed, "Billing is not available: the payment was not made");
		});
	}

	public static void restoreTransactions()
	{
		Host.Later(1f, delegate
		{
			if (owned.Count == 0) Raise(RestoreFailed, "No purchase to restore for this account");
			foreach (string productId in owned) Raise(RestoreSucceeded, productId);
		});
	}

	static void Raise(Action<string> handler, string argument)
	{
		if (handler != null) handler(argument);
	}
}
