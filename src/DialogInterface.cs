/// <summary>
/// Dialog button codes, valued -1, -2 and -3 as in Android's DialogInterface button constants.
/// </summary>
public enum DialogInterface
{ 
	Positive = -1,

	Negative = -2,

	Neutral = -3
}
