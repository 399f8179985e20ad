// Stand-in for 2D Toolkit's text mesh and sprites: each keeps what the scripts set on it and draws nothing.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text;
}

public class tk2dSprite : MonoBehaviour
{
	public string spriteName;

	public void SetSprite(string name)
	{
		spriteName = name;
	}
}

public class tk2dSlicedSprite : MonoBehaviour
{
	public Vector2 dimensions;
}
