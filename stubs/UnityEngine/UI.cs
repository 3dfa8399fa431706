// Stand-in for the Unity engine's UI components (UnityEngine.UI: Text, Image, Slider, Button, ColorBlock):
// they keep the state that a person would see; nothing is drawn.
using System;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
	}

	public class Slider : Behaviour
	{
		private float sliderValue;
		public float maxValue = 1F;

		/// <summary>Kept between 0 and maxValue, as the bar shows it.</summary>
		public float value
		{
			get { return sliderValue; }
			set { sliderValue = Math.Clamp(value, 0F, maxValue); }
		}
	}

	public struct ColorBlock
	{
		public Color normalColor;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		public ColorBlock colors = new ColorBlock { normalColor = new Color(1F, 1F, 1F) };
	}
}
