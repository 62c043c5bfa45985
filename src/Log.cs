/// <summary>
/// Debug lines made of several values, printed in one line.
/// </summary>
public static class Log
{
    public static void Debug(params object[] args)
    {
        UnityEngine.Debug.Log(string.Join(" ", args));
    }
}
