/*
 * Left and right spacing that AlignFormater adds around an item.
 */
using UnityEngine;

public class MarginFormater : MonoBehaviour
{
	public float _Left;

	public float _Right;
}
