/*
 * Formation subclass whose empty Update override turns off all movement, ship tracking and
 * pooling.
 */
using System;
[Serializable]
public class FormationSpiral : Formation
{
	public FormationSpiral()
	{
	}

	public virtual void Start()
	{
		return;
	}

	public override void Update()
	{
		return;
	}
}
