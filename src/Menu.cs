/*
 * Title menu that chooses between mouse and keyboard control. The choice is saved to PlayerPrefs
 * whenever it changes and restored in Start, a selector slides to the chosen button, and Select
 * loads scene 1.
 */
using System;
using UnityEngine;
using System.Collections;
[Serializable]
public class Menu : MonoBehaviour
{
	public Transform selector;
	public Transform button1;
	public Transform button2;
	public ControlMethod controlMethod;

	public Menu()
	{
	}

	public virtual IEnumerator Start()
	{
		Screen.lockCursor = true;
		yield return null;
		Screen.lockCursor = false;
		// A missing key reads as 0, so a first launch selects mouse; any nonzero stored value
		// selects keyboard.
		if (PlayerPrefs.GetInt("controlMethod") == 0) SelectMouse(); else SelectKeyboard();
	}

	public virtual void Update()
	{
		if (Input.GetButtonDown("Left"))
		{
			SelectMouse();
		}
		if (Input.GetButtonDown("Right"))
		{
			SelectKeyboard();
		}
		if (Input.GetButtonDown("Select"))
		{
			LoadGame();
		}
		if (controlMethod == ControlMethod.Mouse)
		{
			selector.position = Vector3.Lerp(selector.position, button1.position, Time.deltaTime * 6);
		}
		else
		{
			// Only the two known methods move the selector; any other controlMethod value leaves
			// it in place.
			if (controlMethod == ControlMethod.Keyboard)
			{
				selector.position = Vector3.Lerp(selector.position, button2.position, Time.deltaTime * 6);
			}
		}
		return;
	}

	public virtual void LoadGame()
	{
		Application.LoadLevel(1);
		return;
	}

	public virtual void SelectMouse()
	{
		controlMethod = ControlMethod.Mouse;
		PlayerPrefs.SetInt("controlMethod", (int)controlMethod);
		return;
	}

	public virtual void SelectKeyboard()
	{
		controlMethod = ControlMethod.Keyboard;
		PlayerPrefs.SetInt("controlMethod", (int)controlMethod);
		return;
	}

	public virtual void Main()
	{
		return;
	}
}
