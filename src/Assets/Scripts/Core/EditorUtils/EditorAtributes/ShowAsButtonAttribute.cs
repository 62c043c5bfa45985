using System;

namespace Assets.Scripts.Core.EditorUtils.EditorAtributes
{
    /// <summary>
    /// Shows a parameterless method of an IInspectable as a button in its inspector.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class ShowAsButtonAttribute : Attribute
    {
        public readonly string _Description;
        public readonly string _ButtonText;

        public ShowAsButtonAttribute()
        {
        }

        public ShowAsButtonAttribute(string description, string buttonText)
        {
            _Description = description;
            _ButtonText = buttonText;
        }
    }
}
