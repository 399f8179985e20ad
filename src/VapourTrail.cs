/*
 * Draws a line trailing from the object, also in edit mode. Each frame every stored point takes
 * the previous point's position shifted segmentLength toward -z, and point 0 is pinned to the
 * transform.
 */
using UnityEngine;

[System.Serializable]
[ExecuteInEditMode]
public partial class VapourTrail : MonoBehaviour {
	private LineRenderer lineRenderer;
	public int lengthOfLineRenderer = 100;
	public float segmentLength = 0.01f;
	private Vector3[] lastPos;

	
	public virtual void Start ()
	{
		lineRenderer = (LineRenderer)GetComponent (typeof(LineRenderer));
		lineRenderer.SetVertexCount (lengthOfLineRenderer);
		lastPos = new Vector3[lengthOfLineRenderer];
		for (int i = 0; i < lengthOfLineRenderer; i++) {
			lastPos [i] = transform.position - Vector3.forward * segmentLength * i;
		}
		return;
	}
	
	public virtual void Update ()
	{
		for (int i = lengthOfLineRenderer - 1; i > 0; i--) {
			// Points are drawn before being shifted, so all but the head lag one frame.
			lineRenderer.SetPosition (i, lastPos [i]);
			lastPos [i] = lastPos [i - 1] - Vector3.forward * segmentLength;
		}
		
		lastPos [0] = transform.position;
		lineRenderer.SetPosition (0, lastPos [0]);
		return;
	}

	public virtual void Main ()
	{
		return;
	}
}
