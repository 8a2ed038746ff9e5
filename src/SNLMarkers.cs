using UnityEngine;

/// <summary>
/// Board marker on a square ahead: green for a ladder, red for a snake.
/// </summary>
public class SNLMarkers : MonoBehaviour
{
	public void Enable ()
	{
		gameObject.SetActive (true);
	}

	public void Disable ()
	{
		gameObject.SetActive (false);
	}

	public void SetColor (Color color)
	{
		renderer.material.color = color;
	}
}
