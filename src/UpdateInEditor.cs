using UnityEngine;

/// <summary>
/// Base of the layouts and effects that update in the editor as well: subclasses update in
/// Update2 and read time through GetDeltaTime and GetTime.
/// </summary>
[ExecuteInEditMode]
public abstract class UpdateInEditor : MonoBehaviour
{
    protected virtual void OnEnable()
    {
    }

    protected virtual void OnDisable()
    {
    }

    protected void Update()
    {
        Update2();
    }

    protected virtual void Update2()
    {
    }

    protected float GetDeltaTime()
    {
        return Time.deltaTime;
    }

    protected float GetTime()
    {
        return Time.time;
    }
}
