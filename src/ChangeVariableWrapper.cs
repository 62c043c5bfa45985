/*
 * Holds a value and a changed flag. Assigning a value that object.Equals finds different sets the
 * flag, and only ResetChangedFlag clears it; the constructor's initial value leaves it unset.
 */
using UnityEngine;

public class ChangeVariableWrapper<T>
{
    public ChangeVariableWrapper()
    {
    }

    public ChangeVariableWrapper(T initialValue)
    {
        m_Value = initialValue;
    }

    public T Value
    {
        get => m_Value;
        set
        {
            if (Equals(m_Value, value))
            {
                return;
            }

            m_Value = value;
            m_IsChanged = true;
        }
    }

    public bool IsChanged => m_IsChanged;

    public void ResetChangedFlag()
    {
        m_IsChanged = false;
    }

    T m_Value;
    bool m_IsChanged;
}
