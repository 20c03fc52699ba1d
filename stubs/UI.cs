// Stand-in for the Unity engine's UI: the fields the game's scripts read and write. Draws nothing.
using System;

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Button : Component
	{
		public bool interactable = true;
	}

	public class Slider : Component
	{
		float current;

		/// <summary>
		/// Called when the value changes, as the On Value Changed a scene wires up.
		/// </summary>
		public Action<float> onValueChanged;

		public float value
		{
			get => current;
			set
			{
				if (current == value)
					return;
				current = value;
				onValueChanged?.Invoke(value);
			}
		}
	}
}
