/*
 * Places the direct children of this object, minus those in _IgnoreListTransforms, on a grid of
 * _ItemsWidth columns, filling each row before starting the next. It has no Unity callbacks of its
 * own, so positions change only when RefreshPosition is called.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Main.src.app.utils
{
	[ExecuteInEditMode]
	public class AlignHelper : MonoBehaviour
	{
		public void RefreshPosition()
		{
			if (this._Enabled)
			{
				Transform[] componentsInChildren = base.GetComponentsInChildren<Transform>(true);
				List<Transform> children = new List<Transform>();
				for (int i = 0; i < componentsInChildren.Length; i++)
				{
					Transform child = componentsInChildren[i];
					if (child.parent == base.gameObject.transform && this.IndexOf(this._IgnoreListTransforms, child) == -1)
					{
						children.Add(child);
					}
				}
				float offsetX = 0f;
				if (this._CenterX)
				{
					int columns = children.Count;
					// The centring uses the width of a full row. With 5 items, 3 columns and
					// spacing 10, offsetX = -15 + 5 = -10, so columns sit at -10, 0 and 10.
					if (children.Count >= this._ItemsWidth)
					{
						columns = this._ItemsWidth;
					}
					offsetX -= columns * this._SpaceWidth * 0.5f;
					offsetX += this._SpaceWidth * 0.5f;
				}
				for (int j = 0; j < children.Count; j++)
				{
					Transform child = children[j];
					//x,y,z
					child.localPosition = new Vector3(offsetX + this._StartX + j % this._ItemsWidth * this._SpaceWidth, this._StartY + j / this._ItemsWidth * this._SpaceHeight, 0f);
				}
			}
		}

		/// <summary>
		/// Compares with Unity's == on Transform and returns -1 when the item is absent.
		/// </summary>
		public int IndexOf(Transform[] array, Transform item)
		{
			for (int i = 0; i < array.Length; i++)
			{
				if (array[i] == item)
				{
					return i;
				}
			}
			return -1;
		}

		public Transform[] _IgnoreListTransforms;

		public float _SpaceWidth;

		public float _SpaceHeight;

		public float _StartX;

		public float _StartY;

		public bool _Enabled;

		public bool _CenterX;

		public int _ItemsWidth = 1;
	}
}
