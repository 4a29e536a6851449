/*
 * Stand-in for the Unity engine's UI, events and pointer events, which no package registry serves:
 * the widgets keep what the game's scripts set and raise their events; the host program or a test
 * plays the pointer.
 */
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		readonly List<Action> calls = new List<Action>();
		public void AddListener(Action call) { calls.Add(call); }
		public void Invoke() { foreach (Action call in calls.ToArray()) call(); }
	}

	public class UnityEvent<T0>
	{
		readonly List<Action<T0>> calls = new List<Action<T0>>();
		public void AddListener(Action<T0> call) { calls.Add(call); }
		public void Invoke(T0 arg0) { foreach (Action<T0> call in calls.ToArray()) call(arg0); }
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData {}

	public interface IPointerEnterHandler
	{
		void OnPointerEnter(PointerEventData eventData);
	}

	public interface IPointerExitHandler
	{
		void OnPointerExit(PointerEventData eventData);
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = new Color(1f, 1f, 1f, 1f);
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Button : MonoBehaviour
	{
		public bool interactable = true;
		public readonly UnityEvent onClick = new UnityEvent();
	}

	public class InputField : MonoBehaviour
	{
		public string text = "";
	}

	public class Slider : MonoBehaviour
	{
		float current;
		public readonly UnityEvent<float> onValueChanged = new UnityEvent<float>();

		public float value
		{
			get { return current; }
			set
			{
				value = Mathf.Clamp01(value);
				if (value == current)
					return;
				current = value;
				onValueChanged.Invoke(value);
			}
		}
	}
}
