/*
 * Moves this object's material to render queue 2800 when it starts.
 */
using UnityEngine;

public class Mountain : MonoBehaviour
{
	void Start ()
	{
		MeshRenderer meshRenderer = GetComponent<MeshRenderer> ();
		meshRenderer.material.renderQueue = 2800;
	}

	void Update ()
	{
	}
}
