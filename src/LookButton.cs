/*
 * Hover-to-press button. Pointer entry sends hoverMessage to target and lights pips one every 0.1
 * seconds, sending pressMessage once all are lit. Leaving cancels this, hides the pips and sends
 * hoverMessage again.
 */
using System;
using UnityEngine;
using System.Collections;
[Serializable]
public class LookButton : MonoBehaviour
{
	public GameObject[] pips;
	public GameObject target;
	public string hoverMessage;
	public string pressMessage;

	public LookButton()
	{
	}

	public virtual void Start()
	{
		HidePips();
		return;
	}

	public virtual void Update()
	{
		return;
	}

	public virtual IEnumerator LingerPress()
	{
		for (int i = 0; i < pips.Length; i++)
		{
			yield return new WaitForSeconds(0.1f);
			pips[i].SetActive(true);
		}
		// With four pips, the press fires after 0.4 seconds of hovering.
		target.SendMessage(pressMessage);
	}

	public virtual void HidePips()
	{
		foreach (GameObject pip in pips)
		{
			pip.SetActive(false);
		}
		return;
	}

	public virtual void OnMouseEnter()
	{
		// Starting the coroutine by name is what lets StopCoroutine in OnMouseExit cancel it.
		StartCoroutine("LingerPress");
		target.SendMessage(hoverMessage);
		return;
	}

	public virtual void OnMouseExit()
	{
		StopCoroutine("LingerPress");
		HidePips();
		target.SendMessage(hoverMessage);
		return;
	}

	public virtual void Main()
	{
		return;
	}
}
