// Stand-in for the store's billing plug-in (AM_Purchase, DM3D_Purchase, DM3D_ITEM). There is no store
// here: purchases can't be made, and a purchase answers unpaid. Only a test's own call may set
// canPurchase or answerPaid.
using System;

public enum DM3D_ITEM { AEROBOMB, AEROBOMB_PACK5 }

public static class AM_Purchase
{
	public static bool canPurchase = false;
}

public static class DM3D_Purchase
{
	/// <summary>What BuyItem answers: unpaid, unless a test sets it.</summary>
	public static bool answerPaid = false;

	/// <summary>Answers through the callback whether purchases can be made; returns a line for the log.</summary>
	public static string Init (Action<bool> callback)
	{
		callback(AM_Purchase.canPurchase);
		return "DM3D_Purchase.Init: purchases " + (AM_Purchase.canPurchase ? "can" : "can not") + " be made";
	}

	public static void BuyItem (DM3D_ITEM item, Action<bool> callback)
	{
		callback(AM_Purchase.canPurchase && answerPaid);
	}
}
