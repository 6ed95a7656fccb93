// Stand-in for FancyScrollView's ScrollPositionController (with the game's QuickScroll and SetScrollSensitivity): holds the scroll position and moves it over simulated time to an asked index; no pointer drags come here.
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace FancyScrollView
{
	public class ScrollPositionController : UIBehaviour
	{
		public enum MovementType
		{
			Unrestricted,
			Elastic
		}

		public MovementType movementType = MovementType.Elastic;

		// Told of each new position, and of the index reached at the end of a ScrollTo.
		public Action<float> OnUpdatePosition;
		public Action<int> OnItemSelected;

		int dataCount;
		float position;
		bool autoScrolling;
		float startPosition, endPosition, elapsed, duration;
		int targetIndex;

		public float currentScrollPosition { get { return position; } }

		// True while a ScrollTo is moving the position.
		public bool IsScrolling { get { return autoScrolling; } }

		public void SetDataCount(int count) { dataCount = count; }

		// How far a drag moves the list; no drags come here.
		public void SetScrollSensitivity(float sensitivity) { }

		public void UpdatePosition(float newPosition)
		{
			position = newPosition;
			OnUpdatePosition?.Invoke(position);
		}

		// Moves to index over duration seconds (at once for 0), then reports the index through OnItemSelected.
		// Unrestricted movement wraps around and takes the shorter way.
		public void ScrollTo(int index, float duration)
		{
			if (dataCount <= 0) return;
			targetIndex = movementType == MovementType.Unrestricted ? ((index % dataCount) + dataCount) % dataCount : Mathf.Clamp(index, 0, dataCount - 1);
			float target = targetIndex;
			if (movementType == MovementType.Unrestricted)
			{
				float delta = (target - position) % dataCount;
				if (delta > dataCount * 0.5f) delta -= dataCount;
				if (delta < -dataCount * 0.5f) delta += dataCount;
				target = position + delta;
			}
			startPosition = position;
			endPosition = target;
			elapsed = 0f;
			this.duration = duration;
			autoScrolling = true;
			if (duration <= 0f) Step(0f);
		}

		// Scrolling left to right brings the list back to its start.
		public void QuickScroll(LEMScrollDirections direction, float duration)
		{
			ScrollTo(0, duration);
		}

		void Update()
		{
			if (autoScrolling) Step(Time.deltaTime);
		}

		void Step(float deltaTime)
		{
			elapsed += deltaTime;
			float t = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
			UpdatePosition(Mathf.SmoothStep(startPosition, endPosition, t));
			if (t < 1f) return;
			position = targetIndex;
			OnItemSelected?.Invoke(targetIndex);
			autoScrolling = false;
		}
	}
}

// The directions the game's QuickScroll takes.
public enum LEMScrollDirections
{
	HORIZONTAL_LEFT_TO_RIGHT
}
