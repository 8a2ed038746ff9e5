// Stand-in for Unity: uGUI widgets as plain holders (namespace UnityEngine.UI).
namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
	}

	public class Image : Graphic
	{
		public float fillAmount { get; set; } = 1f;
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable { get; set; } = true;
	}

	public class Button : Selectable { }

	public class Slider : Selectable
	{
		public float minValue, maxValue = 1f;
		float current;
		// As Unity's slider, the value stays within minValue..maxValue.
		public float value { get => current; set => current = Mathf.Clamp(value, minValue, maxValue); }
	}

	public class Scrollbar : Selectable
	{
		public float value { get; set; }
	}

	public class InputField : Selectable
	{
		public string text { get; set; } = "";
	}
}
