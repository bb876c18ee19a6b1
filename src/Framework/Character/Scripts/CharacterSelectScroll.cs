/*
 * Drag-to-scroll for the character strip, with momentum and snapping. SnapPoints holds positive
 * offsets, while the RectTransform's offsetMin.x holds their negatives. A drag moves the strip
 * directly. On release, the measured velocity decays each frame until it drops below 100, after
 * which the strip eases toward the nearest snap point.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

namespace Alrenix.Module.Character
{
	public class CharacterSelectScroll : MonoBehaviour,
        IBeginDragHandler, IEventSystemHandler, IEndDragHandler, IDragHandler
    {

		private float destination;
		private float pos;
		private float vel;

		private RectTransform rectTransform;

		private bool isDragging;
		private bool isMoving;

		/// <summary>
		/// Must be non-empty before Update runs, since Update reads its first and last entries;
		/// CharacterSelectPanel.Reload fills it in ascending order.
		/// </summary>
		public List<float> SnapPoints;

		/// <summary>
		/// Example: with snap points 0, 400 and 900 and an x of -500, the distances are 500, 100
		/// and 400, so -400 is returned. GetNearestID does the same search but returns the index,
		/// or -1 for an empty list.
		/// </summary>
		public float GetNearestX (float x)
		{
			float nearestVal = 1E+35f;
			float returnVal = 0;

			for (int i = 0; i < SnapPoints.Count; i++) {
				float distance = Mathf.Abs (-SnapPoints [i] - x);
				if (distance < nearestVal) {
					nearestVal = distance;
					returnVal = -SnapPoints [i];
				}
			}
			return returnVal;
		}

		public int GetNearestID (float x)
		{
			float nearestVal = 1E+35f;
			int returnIndex = -1;

			for (int i = 0; i < SnapPoints.Count; i++) {
				float distance = Mathf.Abs (-SnapPoints [i] - x);
				if (distance < nearestVal) {
					nearestVal = distance;
					returnIndex = i;
				}
			}
			return returnIndex;
		}

		/// <summary>
		/// id must be a valid index into SnapPoints. The destination is clamped between the negated
		/// last snap point and 0; an instant move applies it at once rather than leaving Update to
		/// ease there.
		/// </summary>
		public void GoToCharacterID (int id, bool instant = false)
		{
			destination = -SnapPoints [id];
			if (destination > 0f)
				destination = 0f;
			else if (destination < -SnapPoints [SnapPoints.Count - 1])
				destination = -SnapPoints [SnapPoints.Count - 1];

			if (instant) {
				if (rectTransform == null)
					rectTransform = GetComponent <RectTransform> ();

				rectTransform.offsetMin = new Vector2 (destination, rectTransform.offsetMin.y);
			}
		}

        public void OnBeginDrag(PointerEventData eventData)
		{
			isDragging = true;
			isMoving = true;
			pos = eventData.position.x;
		}

        public void OnDrag(PointerEventData eventData)
		{
			float x = pos - eventData.position.x;
			rectTransform.offsetMin -= new Vector2 (x, 0);
			pos = eventData.position.x;

			isDragging = true;
		}

        public void OnEndDrag(PointerEventData eventData)
		{
			float x = pos - eventData.position.x;
			// Velocity is the last drag step divided by the frame time, so faster flicks carry
			// further.
			vel = x / Time.deltaTime;
			isDragging = false;
		}

		private void SetDestination ()
		{
			float nearestX = GetNearestX (rectTransform.offsetMin.x);
			destination = nearestX;
			if (destination > 0f)
				destination = 0f;
			else if (destination < -SnapPoints [SnapPoints.Count - 1])
				destination = -SnapPoints [SnapPoints.Count - 1];
		}

		void Update ()
		{
			if (rectTransform == null)
				rectTransform = GetComponent <RectTransform> ();

			Vector2 offset = rectTransform.offsetMin;
			// Past the first or last snap point, the strip is pinned to that end and its momentum
			// is cleared.
			if (-offset.x < SnapPoints [0]) {
				rectTransform.offsetMin = new Vector2 (-SnapPoints [0], rectTransform.offsetMin.y);
				vel = 0;
				return;
			} else if (-rectTransform.offsetMin.x > SnapPoints [SnapPoints.Count - 1]) {
				
				rectTransform.offsetMin = new Vector2 (-SnapPoints [SnapPoints.Count - 1], rectTransform.offsetMin.y);
				vel = 0;
				return;
			}

			if (isDragging)
				return;

			if (!isMoving) {
				// Closes 10% of the remaining gap each frame; for example, -500 heading for -400
				// becomes -490.
				float lerp = (rectTransform.offsetMin.x) * 0.9f + destination * 0.1f;
				rectTransform.offsetMin = new Vector2 (lerp, rectTransform.offsetMin.y);
				return;
			}

			SetDestination ();

			vel *= 0.9f;
			if (Mathf.Abs (vel) < 100) {
				isMoving = false;
				SetDestination ();
			}
			rectTransform.offsetMin -= new Vector2 (vel * Time.deltaTime, 0);
		}
	}
}
