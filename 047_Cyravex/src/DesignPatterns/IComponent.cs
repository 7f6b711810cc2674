namespace Cyravex.DesignPatterns
{
    /// <summary>
    /// A part of a composite structure (the leaf role of the composite pattern).
    /// </summary>
    public interface IComponent
    {
    }
}
