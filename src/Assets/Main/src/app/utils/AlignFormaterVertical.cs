/*
 * Stacks the listed child RectTransforms in one column and aligns that column to the top, centre
 * or bottom of the parent's height. Each item is aligned to the parent's left, centre or right.
 * Items are separated by _Space and by optional top and bottom margins from the MarginVertical
 * components that Init attaches. RefreshPosition rebuilds the margin table, measures the column
 * with GetHeight, then Align walks down with a y pointer that falls from the start value; it
 * returns the measured height. Refreshes run from Awake, from OnEnable and from a timed Update2.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Core.EditorUtils.EditorAtributes;
using Assets.External_Assets.Utils.extensions;

namespace Assets.Main.src.app.utils
{
	[ExecuteInEditMode, RequireComponent(typeof(RectTransform))]
	public class AlignFormaterVertical : UpdateInEditor, IInspectable
	{
		public List<RectTransform> _Transforms;

		public Dictionary<RectTransform, MarginVertical> m_MarginTransform = new Dictionary<RectTransform, MarginVertical>();

		[Header("0 - left ,1 - center,  2 - right)"), Range(0f, 2f)]
		public int _AlignHorizontal = 1;

		/// <summary>
		/// 0 starts the column at the parent's top edge; 1 splits the leftover height evenly above
		/// and below; 2 leaves all of it above.
		/// </summary>
		[Header("0 - top ,1 - center,  2 - bottom)"), Range(0f, 2f)]
		public int _AlignVertical = 1;

		public bool _MarginFormat = false;

		public float _ShiftX;
		/// <summary>
		/// Always added to each item's y, with no option to replace the y.
		/// </summary>
		public float _ShiftY;

		public float _Space;

		public bool _AutoRefresh = false;
		[ConditionalHide("_AutoRefresh", true)]
		public float _RefreshTime = 1f;

		public bool _RefreshOnEnable = false;
		private float m_LastTime;

		private RectTransform m_ParentTransform;

		private void Awake()
		{
			if (this.m_ParentTransform == null)
			{
				this.m_ParentTransform = base.GetComponent<RectTransform>();
			}
			this.Init();
			this.RefreshPosition();
		}

		protected override void Update2()
		{
			if (this._AutoRefresh && this.m_LastTime <= this.GetTime())
			{
				this.m_LastTime = this.GetTime() + this._RefreshTime;
				this.RefreshPosition();
			}
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			if (this._RefreshOnEnable)
			{
				this.RefreshPosition();
			}
		}

		[ShowAsButton("Vyhlada vsetky RecTransformy ... viac v doc", "Run")]
		public void AutoSelect()
		{
			this._Transforms = Enumerable.ToList<RectTransform>(base.GetComponentsInChildren<RectTransform>(true));
			for (int i = this._Transforms.Count - 1; i >= 0; i--)
			{
				RectTransform rectTransform = this._Transforms[i];
				if (rectTransform.parent != this.m_ParentTransform)
				{
					this._Transforms.Remove(rectTransform);
				}
			}
			// Highest y comes first, so the column keeps its current top-to-bottom order.
			this._Transforms = Enumerable.ToList<RectTransform>
				(Enumerable.OrderByDescending<RectTransform, float>(this._Transforms, (RectTransform x) => x.anchoredPosition.y));
			this._Transforms.ForEach(delegate (RectTransform x)
			{
				// Top-left anchors make y negative going down from the parent's top edge, which
				// matches the falling pointer in Align.
				x.anchorMin = new Vector2(0f, 1f);
				x.anchorMax = new Vector2(0f, 1f);
			});

			this.Init();
		}

		private void Init()
		{
			this.m_MarginTransform = new Dictionary<RectTransform, MarginVertical>();

			if (this._Transforms == null)
			{
				return;
			}
			for (int i = 0; i < this._Transforms.Count; i++)
			{
				if (this._MarginFormat)
				{
					MarginVertical marginFormater = this._Transforms[i].GetComponent<MarginVertical>();
					if (marginFormater == null)
					{
						marginFormater = this._Transforms[i].gameObject.AddComponent<MarginVertical>();
					}
					this.m_MarginTransform[this._Transforms[i]] = marginFormater;
				}
			}
		}

		public float RefreshPosition()
		{
			if (this.m_ParentTransform == null || this._Transforms == null)
			{
				return 0f;
			}
			// Rebuilt here, as margins or the list may have changed since Awake.
			this.Init();
			float height = GetHeight();

			if (this._AlignVertical == 0)
			{
				this.Align(0f);
			}
			else if (this._AlignVertical == 1)
			{
				// With a parent 200 tall, items 40 and 60 tall and _Space 10, height is 110 and
				// start is 45; the first item centre lands at -65, the second at -125, and the
				// bottom edge at -155.
				float start = (this.m_ParentTransform.sizeDelta.y - height) * 0.5f;
				this.Align(-start);
			}
			else if (this._AlignVertical == 2)
			{
				this.Align(-(this.m_ParentTransform.sizeDelta.y - height));
			}

			return height;
		}

		private void OnDestroy()
		{
			if (this._Transforms == null)
			{
				return;
			}
			for (int i = 0; i < this._Transforms.Count; i++)
			{
				RectTransform rectTransform = this._Transforms[i];
				UnityEngine.Object.Destroy(rectTransform.gameObject.GetComponent<DynamicTextFormater>());
				UnityEngine.Object.Destroy(rectTransform.gameObject.GetComponent<MarginVertical>());
			}
		}

		private void Align(float pointerStartY)
		{
			for (int i = 0; i < this._Transforms.Count; i++)
			{
				RectTransform item = this._Transforms[i];
				if (item.gameObject.activeSelf)
				{
					float offset = item.sizeDelta.y * 0.5f;
					if (this._MarginFormat)
					{
						offset += this.m_MarginTransform[item]._Top;
					}

					float x = 0;
					// Left puts the item's left edge at 0, centre puts its centre at the parent's
					// middle, and right puts its right edge on the parent's right edge, all for a
					// centred pivot.
					if (this._AlignHorizontal == 0)
					{
						x = item.sizeDelta.x * 0.5f;
					}
					else if (this._AlignHorizontal == 1)
					{
						x = this.m_ParentTransform.sizeDelta.x * 0.5f;
					}
					else if (this._AlignHorizontal == 2)
					{
						x = this.m_ParentTransform.sizeDelta.x - item.sizeDelta.x + item.sizeDelta.x * 0.5f;
					}


					item.anchoredPosition = new Vector3(x + this._ShiftX, pointerStartY - offset + this._ShiftY, item.localPosition.z);
					// The pointer drops by the item height, its margins and _Space, matching what
					// GetHeight adds, so the column ends where the computed height says.
					pointerStartY -= item.sizeDelta.y;
					if (this._MarginFormat)
					{
						pointerStartY -= this.m_MarginTransform[item]._Top + this.m_MarginTransform[item]._Bottom;
					}

					pointerStartY -= this._Space;
				}
			}
		}

		public float GetHeight()
		{
			float height = 0f;
			for (int i = 0; i < this._Transforms.Count; i++)
			{
				RectTransform rectTransform = this._Transforms[i];
				if (rectTransform.gameObject.activeSelf)
				{
					if (this._MarginFormat)
					{
						float margins = this.m_MarginTransform[rectTransform]._Top + this.m_MarginTransform[rectTransform]._Bottom;
						height += margins;
					}
					height += rectTransform.sizeDelta.y;
				}
			}
			// Spacing counts the gaps between active items, one fewer than their number; items 40
			// and 60 tall with space 10 give 110.
			return this._Space != 0 ? height + (this._Space * (Enumerable.Count(_Transforms, (x) => x.gameObject.activeSelf) - 1)) : height;
		}
	}
}
