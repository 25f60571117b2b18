// Stand-in for the billing service: a purchase is logged and answered unpaid; nothing is bought.
using UnityEngine;

public static class DoodlePlatform
{
	public static void Purchase(int productId)
	{
		Debug.Log("Purchase " + productId + ": unpaid");
	}
}
