/*
 * On pointer enter sets a uniform scale (1.5 by default); exit resets to one, not the prior scale.
 */
using UnityEngine;

public class ButtonScale : MonoBehaviour
{
	[SerializeField]
	private float scale = 1.5f;

	public void OnMouseEnterScale()
	{
		transform.localScale = Vector3.one * scale;
	}

	public void OnMouseExitScale()
	{
		transform.localScale = Vector3.one;
	}
}
