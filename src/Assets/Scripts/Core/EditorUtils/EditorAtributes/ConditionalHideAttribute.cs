using System;

namespace Assets.Scripts.Core.EditorUtils.EditorAtributes
{
    /// <summary>
    /// Shows a field in the inspector only while the named bool field is on; with hideInInspector
    /// false it is greyed out instead of hidden.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ConditionalHideAttribute : Attribute
    {
        public readonly string _ConditionalSourceField;
        public readonly bool _HideInInspector;

        public ConditionalHideAttribute(string conditionalSourceField, bool hideInInspector)
        {
            _ConditionalSourceField = conditionalSourceField;
            _HideInInspector = hideInInspector;
        }
    }
}
