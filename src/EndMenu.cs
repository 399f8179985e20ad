/*
 * Runs a two-choice end screen: Left and Right set the restart flag, a selector glides toward the
 * chosen button, and Select acts on the choice.
 */
using System;
using Boo.Lang.Runtime;
using Boo.Lang.Runtime.DynamicDispatching;
using UnityEngine;
[Serializable]
public class EndMenu : MonoBehaviour
{
	public Transform selector;
	public Transform button1;
	public Transform button2;
	public bool restart;

	public EndMenu()
	{
	}

	public virtual void Start()
	{
		return;
	}

	public virtual void Update()
	{
		Screen.lockCursor = false;
		if (Input.GetButtonDown("Left"))
		{
			SelectRestart();
		}
		if (Input.GetButtonDown("Right"))
		{
			SelectQuit();
		}
		if (Input.GetButtonDown("Select"))
		{
			LoadGame();
		}
		if (restart)
		{
			// Lerping by deltaTime * 6 closes a share of the remaining gap each frame, so the
			// selector eases in rather than moving at a constant speed.
			selector.position = Vector3.Lerp(selector.position, button1.position, Time.deltaTime * 6);
		}
		else
		{
			selector.position = Vector3.Lerp(selector.position, button2.position, Time.deltaTime * 6);
		}
		return;
	}

	public virtual void LoadGame()
	{
		// Restart loads scene index 1; otherwise a web player build loads scene 0 and other builds
		// quit.
		if (restart) Application.LoadLevel(1); else if (Application.isWebPlayer) Application.LoadLevel(0); else Application.Quit();
		return;
	}

	public virtual void SelectRestart()
	{
		restart = true;
		return;
	}

	public virtual void SelectQuit()
	{
		restart = false;
		return;
	}

	public virtual void Main()
	{
		return;
	}
}
