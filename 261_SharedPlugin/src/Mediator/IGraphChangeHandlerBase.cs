namespace Shared.Plugin.Mediator
{
    /// <summary>
    /// Non-generic base of <see cref="IGraphChangeHandler{TGraphChange}"/>, so that the
    /// <see cref="Mediator"/> can keep handlers of different change types in one table.
    /// </summary>
    public interface IGraphChangeHandler
    {
    }
}
