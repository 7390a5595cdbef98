using UnityEngine;

/// <summary>
/// A popup window. Its opener sets it to zero scale; Open shows it at full size, Close removes it.
/// </summary>
public class Popup : MonoBehaviour
{
	public void Open ()
	{
		transform.localScale = Vector3.one;
	}

	public void Close ()
	{
		Destroy (gameObject);
	}
}
