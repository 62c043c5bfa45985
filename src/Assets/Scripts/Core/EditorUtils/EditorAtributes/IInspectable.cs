namespace Assets.Scripts.Core.EditorUtils.EditorAtributes
{
    /// <summary>
    /// Marks a class whose inspector draws the project's attributes, such as ShowAsButton.
    /// </summary>
    public interface IInspectable
    {
    }
}
