// Stand-in for the analytics service: each event is only logged.
using UnityEngine;

public class FlurryLogger
{
	public void Cash_Consume(string reason, int amount)
	{
		Debug.Log("Flurry Cash_Consume " + reason + " " + amount);
	}

	public void Buy_Balloon(string stage)
	{
		Debug.Log("Flurry Buy_Balloon " + stage);
	}

	public void Buy_Wheel(string stage)
	{
		Debug.Log("Flurry Buy_Wheel " + stage);
	}

	public void Mode_Sliding(int count)
	{
		Debug.Log("Flurry Mode_Sliding " + count);
	}

	public void Mode_Clicking(int count)
	{
		Debug.Log("Flurry Mode_Clicking " + count);
	}
}
