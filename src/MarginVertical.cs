/*
 * Top and bottom spacing that AlignFormaterVertical adds around an item.
 */
using UnityEngine;

public class MarginVertical : MonoBehaviour
{
	public float _Top;

	public float _Bottom;
}
