/*
 * Changes a label's text with a vertical slide, using two copies of the label that take turns.
 * SetText writes the new text into the copy whose turn it is and restarts Slide. Slide moves that
 * copy down into place while the other moves away, then snaps both to fixed offsets.
 */
using UnityEngine;
using System.Collections;

public class ScrollLabel : MonoBehaviour
{
	public GameObject label;

	GameObject labelBackUp;
	GameObject[] pool;
	int index;

	// Use this for initialization
	void Awake()
	{
		// The clone shares the original's parent and starts at y offset -5, so only the original
		// sits at its resting offset at first.
		labelBackUp = Instantiate(label) as GameObject;
		labelBackUp.GetComponent<UIAnchor>().relativeOffset.y = -5;
		labelBackUp.transform.parent = label.transform.parent;

		pool = new GameObject[2];
		pool[0] = label;
		pool[1] = labelBackUp;
	}

	// Use this for initialization
	void Start()
	{
	
	}
	
	public void SetText(string newText)
	{
		GameObject ourObj = pool[index % 2];
		ourObj.GetComponent<UILabel>().text = newText;

		if (!stop)
		{
			StopCoroutine("Slide");
		}

		// StartCoroutine runs Slide up to its first yield at once, so Slide reads index before the
		// increment below and treats the copy just written as incoming.
		StartCoroutine("Slide");
		index ++;
	}

	public float Speed = 3f;
	bool stop = true;

	IEnumerator Slide()
	{
		stop = false;

		UIAnchor incoming = pool[index % 2].GetComponent<UIAnchor>();
		UIAnchor outgoing = pool[(index + 1) % 2].GetComponent<UIAnchor>();

		incoming.relativeOffset.y = 1.5f;
		outgoing.relativeOffset.y = 0.5f;
		// Only incoming starts above 0.5, so the loop lasts about (1.5 - 0.5) / Speed seconds;
		// with Speed 3 that is about 0.33 s.
		while (outgoing.relativeOffset.y > 0.5f || incoming.relativeOffset.y > 0.5f)
		{
			incoming.relativeOffset.y -= Time.deltaTime * Speed;
			outgoing.relativeOffset.y -= Time.deltaTime * Speed;
			yield return 1;
		}

		outgoing.relativeOffset.y = 1.5f;
		incoming.relativeOffset.y = 0.5f;
		stop = true;
	}
	
	// Update is called once per frame
	void Update()
	{

	}
}
