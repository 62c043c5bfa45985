/*
 * Lays out the listed child RectTransforms of this object in one horizontal row, aligned left,
 * centred or right within the parent's width. Items are separated by _Space and by optional left
 * and right margins. Init builds the tables that link each item to its Text wrapper, its
 * DynamicTextFormater and its MarginFormater, adding any missing components. RefreshPosition
 * re-runs Init, syncs best-fit font sizes, sums the row width with GetTotalWidth, then Align walks
 * the row by moving an x pointer. Refreshes come from Awake, from OnEnable when _RefreshOnEnable
 * is set, and from Update2 on a timer when _AutoRefresh is set.
 */
using Assets.External_Assets.Utils.extensions;
using Assets.Scripts.Core.EditorUtils.EditorAtributes;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.app.utils
{
	[ExecuteInEditMode, RequireComponent(typeof(RectTransform))]
	public class AlignFormater : UpdateInEditor, IInspectable
	{
		/// <summary>
		/// Items in row order, left to right; only those whose GameObject is activeSelf are
		/// measured and placed.
		/// </summary>
		public List<RectTransform> _Transforms;

		/// <summary>
		/// Init fills this only for items that carry a Text component, so lookups check ContainsKey
		/// first; it stays null until Init first runs.
		/// </summary>
		public Dictionary<RectTransform, TextWrapper> m_TextTransform;

		/// <summary>
		/// Every wrapper in m_TextTransform has an entry here, which is why Align and GetTotalWidth
		/// index it without a check.
		/// </summary>
		public Dictionary<TextWrapper, DynamicTextFormater> m_TextDinamicTransform = new Dictionary<TextWrapper, DynamicTextFormater>();

		/// <summary>
		/// Align and GetTotalWidth index this directly whenever _MarginFormat is set, so Init must
		/// have run on the current list first.
		/// </summary>
		public Dictionary<RectTransform, MarginFormater> m_MarginTransform = new Dictionary<RectTransform, MarginFormater>();

		/// <summary>
		/// Any value other than 0, 1 or 2 makes RefreshPosition skip placement.
		/// </summary>
		[Header("0 - left ,1 - center,  2 - right)"), Range(0f, 2f)]
		public int _Align = 1;

		/// <summary>
		/// When set, an item whose DynamicTextFormater has _DynamicTextSize on uses the preferred
		/// width of its text, capped at the item width, instead of its full rect width.
		/// </summary>
		public bool _DynamicText = false;

		public bool _MarginFormat = false;

		public float _ShiftX;

		/// <summary>
		/// When true, every item's y is set to _ShiftY; when false, each item keeps its current y.
		/// </summary>
		public bool _CenterAlign;

		[ConditionalHide("_CenterAlign", true)]
		public float _ShiftY;

		public float _Space;

		public bool _AutoRefresh = false;

		[ConditionalHide("_AutoRefresh", true)]
		public float _RefreshTime = 1f;

		public bool _RefreshOnEnable = false;

		/// <summary>
		/// Time at which the next automatic refresh is due, compared against GetTime in Update2.
		/// </summary>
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
			// With _RefreshTime 1, a refresh at time 5 sets the next due time to 6, so the layout
			// updates at most once per second of GetTime.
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
			// This includes inactive children and this object itself; the loop below keeps only
			// direct children of m_ParentTransform, which Awake sets.
			this._Transforms = Enumerable.ToList<RectTransform>(base.GetComponentsInChildren<RectTransform>(true));
			// The loop walks backwards so a removal never shifts entries that are still to be
			// visited.
			for (int i = this._Transforms.Count - 1; i >= 0; i--)
			{
				RectTransform rectTransform = this._Transforms[i];
				if (rectTransform.parent != this.m_ParentTransform)
				{
					this._Transforms.Remove(rectTransform);
				}
			}
			// Sorting by current x keeps the row in the order the items already appear on screen.
			this._Transforms = Enumerable.ToList<RectTransform>(
				Enumerable.OrderBy<RectTransform, float>(this._Transforms, (RectTransform x) => x.anchoredPosition.x));
			this._Transforms.ForEach(delegate (RectTransform x)
			{
				// Top-left anchors make anchoredPosition.x a distance from the parent's left edge,
				// which is what Align computes.
				x.anchorMin = new Vector2(0f, 1f);
				x.anchorMax = new Vector2(0f, 1f);
			});

			this.Init();
		}

		/// <summary>
		/// Each call starts from empty tables, so items dropped from _Transforms or options
		/// switched off leave no stale entries; components added earlier stay on their GameObjects.
		/// </summary>
		private void Init()
		{
			this.m_TextTransform = new Dictionary<RectTransform, TextWrapper>();
			this.m_TextDinamicTransform = new Dictionary<TextWrapper, DynamicTextFormater>();
			this.m_MarginTransform = new Dictionary<RectTransform, MarginFormater>();

			if (this._Transforms == null)
			{
				return;
			}
			for (int i = 0; i < this._Transforms.Count; i++)
			{
				if (this._DynamicText)
				{
					Text component = this._Transforms[i].GetComponent<Text>();
					TextWrapper textWrapper = null;
					if (component != null)
					{
						textWrapper = new TextWrapper();
						textWrapper.Text = component;
						this.m_TextTransform[this._Transforms[i]] = textWrapper;
					}
					// A DynamicTextFormater is added only to items that have a Text, so every
					// wrapper gets a formater in the table below.
					if (textWrapper != null && this._Transforms[i].gameObject.GetComponent<DynamicTextFormater>() == null)
					{
						this._Transforms[i].gameObject.AddComponent<DynamicTextFormater>();
					}
					if (textWrapper != null)
					{
						this.m_TextDinamicTransform[textWrapper] = this._Transforms[i].gameObject.GetComponent<DynamicTextFormater>();
					}
				}
				if (this._MarginFormat)
				{
					// A missing MarginFormater is added, with zero margins until set, so every
					// listed item has an entry while _MarginFormat is on.
					MarginFormater marginFormater = this._Transforms[i].GetComponent<MarginFormater>();
					if (marginFormater == null)
					{
						marginFormater = this._Transforms[i].gameObject.AddComponent<MarginFormater>();
					}
					this.m_MarginTransform[this._Transforms[i]] = marginFormater;
				}
			}
		}

		public void RefreshPosition()
		{
			if (this.m_ParentTransform == null || this._Transforms == null)
				return;

			// Rebuilt here, as the options or the list may have changed since Awake.
			this.Init();

			// This runs before any width is measured, so preferred widths use the font size that
			// best fit actually chose.
			FixUnityBugSetFontSizeFromBestFit();

			float totalWidth = GetTotalWidth();

			if (this._Align == 0)
			{
				this.Align(0f);
			}
			else if (this._Align == 1)
			{
				// With a parent 300 wide, active items 80 and 100 wide and _Space 10, start = (300
				// - 180 - 10) * 0.5 = 55, leaving 55 on each side of the row.
				float start = (this.m_ParentTransform.sizeDelta.x - totalWidth - this._Space * (Enumerable.Count(_Transforms, (x) => x.gameObject.activeSelf) - 1)) * 0.5f;
				this.Align(start);
			}
			else if (this._Align == 2)
			{
				// Using the same numbers, start = 180 + 10 = 190 and the pointer begins at 300 -
				// 190 = 110, so the last item ends at 300.
				float start = totalWidth + this._Space * (Enumerable.Count(_Transforms, (x) => x.gameObject.activeSelf) - 1);
				float pointerStart = this.m_ParentTransform.sizeDelta.x - start;

				this.Align(pointerStart);
			}
		}

		private void FixUnityBugSetFontSizeFromBestFit()
		{
			for (int i = 0; i < this._Transforms.Count; i++)
			{
				RectTransform item = this._Transforms[i];
				if (item.gameObject.activeSelf)
				{
					if (this._DynamicText)
					{
						TextWrapper textWrapper = this.m_TextTransform.ContainsKey(item) ? this.m_TextTransform[item] : null;
						// Only texts that use best fit and whose stored fontSize differs from the
						// cached generator's fontSizeUsedForBestFit are touched; the generator's
						// value is copied into fontSize.
						if (textWrapper != null && textWrapper.Text != null && this.m_TextDinamicTransform[textWrapper]._DynamicTextSize && textWrapper.Text.resizeTextForBestFit && textWrapper.Text.fontSize != textWrapper.Text.cachedTextGenerator.fontSizeUsedForBestFit)
						{
							textWrapper.Text.fontSize = textWrapper.Text.cachedTextGenerator.fontSizeUsedForBestFit;
						}
					}
				}
			}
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
				rectTransform.gameObject.GetComponent<DynamicTextFormater>().DestroySave();
				rectTransform.gameObject.GetComponent<MarginFormater>().DestroySave();
			}
		}

		/// <summary>
		/// Each active item is placed at pointerStart, then the pointer advances by the item's used
		/// width, its margins and _Space. GetTotalWidth must sum the same widths for centring and
		/// right alignment to come out exact.
		/// </summary>
		private void Align(float pointerStart)
		{
			for (int i = 0; i < this._Transforms.Count; i++)
			{
				RectTransform item = this._Transforms[i];
				if (item.gameObject.activeSelf)
				{
					if (this._DynamicText)
					{
						TextWrapper textWrapper = this.m_TextTransform.ContainsKey(item) ? this.m_TextTransform[item] : null;
						if (textWrapper != null && this.m_TextDinamicTransform[textWrapper]._DynamicTextSize)
						{
							TextAlignment textAlignment = this.GetTextAlignment(textWrapper);
							float textWidth = textWrapper.GetPreferredWidth();
							// Text wider than the item is capped at the item width, matching
							// GetTotalWidth.
							if (textWidth >= item.sizeDelta.x)
							{
								textWidth = item.sizeDelta.x;
							}
							float leftMargin = 0f;
							if (this._MarginFormat)
							{
								leftMargin = this.m_MarginTransform[item]._Left;
							}
							// Each branch puts the visible text at the pointer, given a centred
							// pivot. For an item 100 wide with text 40 wide: Left puts the rect
							// centre at pointer+50, Center at pointer+20, and Right at pointer-10,
							// so in every case the text spans pointer to pointer+40.
							if (textAlignment == TextAlignment.Left)
							{
								float offset = item.sizeDelta.x * 0.5f + leftMargin;
								item.anchoredPosition = new Vector3(pointerStart + offset + this._ShiftX, this._CenterAlign ? this._ShiftY : item.anchoredPosition.y, item.localPosition.z);
							}
							else if (textAlignment == TextAlignment.Center)
							{
								float offset = textWidth * 0.5f + leftMargin;
								item.anchoredPosition = new Vector3(pointerStart + offset + this._ShiftX, this._CenterAlign ? this._ShiftY : item.anchoredPosition.y, item.localPosition.z);
							}
							else if (textAlignment == TextAlignment.Right)
							{
								float offset = -(item.sizeDelta.x * 0.5f - textWidth) + leftMargin;
								item.anchoredPosition = new Vector3(pointerStart + offset + this._ShiftX, this._CenterAlign ? this._ShiftY : item.anchoredPosition.y, item.localPosition.z);
							}
							// The pointer moves by the text width, not the rect width, so the next
							// item follows the text directly.
							pointerStart += textWidth;
						}
						else
						{
							// Half the width is added so that a rect with a centred pivot starts
							// at the pointer.
							float offset = item.sizeDelta.x * 0.5f;
							if (this._MarginFormat)
							{
								offset += this.m_MarginTransform[item]._Left;
							}
							item.anchoredPosition = new Vector3(pointerStart + offset + this._ShiftX, this._CenterAlign ? this._ShiftY : item.anchoredPosition.y, item.localPosition.z);
							pointerStart += item.sizeDelta.x;
						}
					}
					else
					{
						float offset = item.sizeDelta.x * 0.5f;
						if (this._MarginFormat)
						{
							offset += this.m_MarginTransform[item]._Left;
						}
						item.anchoredPosition = new Vector3(pointerStart + offset + this._ShiftX, this._CenterAlign ? this._ShiftY : item.anchoredPosition.y, item.localPosition.z);
						pointerStart += item.sizeDelta.x;
					}
					// The left margin already shifted this item inside its offset; adding both
					// margins here leaves the right margin as a gap before the next item.
					if (this._MarginFormat)
					{
						pointerStart += this.m_MarginTransform[item]._Left + this.m_MarginTransform[item]._Right;
					}
					pointerStart += this._Space;
				}
			}
		}

		/// <summary>
		/// Sums the used widths and margins of active items without _Space, which RefreshPosition
		/// adds separately.
		/// </summary>
		private float GetTotalWidth()
		{
			float totalWidth = 0f;
			for (int i = 0; i < this._Transforms.Count; i++)
			{
				RectTransform rectTransform = this._Transforms[i];
				if (rectTransform.gameObject.activeSelf)
				{
					if (this._MarginFormat)
					{
						float margins = this.m_MarginTransform[rectTransform]._Left + this.m_MarginTransform[rectTransform]._Right;
						totalWidth += margins;
					}
					if (this._DynamicText)
					{
						TextWrapper textWrapper = this.m_TextTransform.ContainsKey(rectTransform) ? this.m_TextTransform[rectTransform] : null;
						if (textWrapper != null && this.m_TextDinamicTransform[textWrapper]._DynamicTextSize)
						{
							float textWidth = textWrapper.GetPreferredWidth();
							if (textWidth >= rectTransform.sizeDelta.x)
							{
								textWidth = rectTransform.sizeDelta.x;
							}
							totalWidth += textWidth;
						}
						else
						{
							totalWidth += rectTransform.sizeDelta.x;
						}
					}
					else
					{
						totalWidth += rectTransform.sizeDelta.x;
					}
				}
			}
			return totalWidth;
		}

		/// <summary>
		/// Maps the nine TextAnchor values to left, centre or right by their horizontal part; a
		/// null Text falls back to Left.
		/// </summary>
		private TextAlignment GetTextAlignment(TextWrapper textWrapper)
		{
			if (textWrapper.Text != null)
			{
				TextAnchor alignment = textWrapper.Text.alignment;
				if (alignment == TextAnchor.LowerLeft || alignment == TextAnchor.MiddleLeft || alignment == TextAnchor.UpperLeft)
				{
					return TextAlignment.Left;
				}
				if (alignment == TextAnchor.LowerCenter || alignment == TextAnchor.MiddleCenter || alignment == TextAnchor.UpperCenter)
				{
					return TextAlignment.Center;
				}
				if (alignment == TextAnchor.LowerRight || alignment == TextAnchor.MiddleRight || alignment == TextAnchor.UpperRight)
				{
					return TextAlignment.Right;
				}
			}
			return TextAlignment.Left;
		}
	}
}
