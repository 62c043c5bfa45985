/*
 * Per-item flag AlignFormater reads to size items by their text width.
 */
using UnityEngine;

public class DynamicTextFormater : MonoBehaviour
{
	public bool _DynamicTextSize = true;
}
