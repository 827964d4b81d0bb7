// Stand-in for the UnityEngine.UI API (not Unity's code): Graphic, Image, Text, Selectable,
// Button, Dropdown, CanvasScaler. Nothing is drawn; the host presses buttons by name.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;

		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;

		public bool IsActive() { return isActiveAndEnabled; }
	}

	public class Text : MaskableGraphic
	{
		public string text = "";
		public int fontSize = 14;
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;

		// The Image on the same object.
		public Image image { get { return GetComponent<Image>(); } }
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }

		// Not copied by Instantiate: a clone starts with no listeners.
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}

	public class Dropdown : Selectable
	{
		[Serializable]
		public class OptionData
		{
			public string text;

			public OptionData(string text) { this.text = text; }
		}

		public class DropdownEvent : UnityEvent<int> { }

		public List<OptionData> options = new List<OptionData>();
		[SerializeField] int m_Value;

		public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();

		// Clamped to the options (when there are any); fires onValueChanged only on a change.
		public int value
		{
			get { return m_Value; }
			set
			{
				if (options.Count > 0) value = Mathf.Clamp(value, 0, options.Count - 1);
				if (value == m_Value) return;
				m_Value = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class CanvasScaler : Behaviour
	{
		public float matchWidthOrHeight;
	}
}
