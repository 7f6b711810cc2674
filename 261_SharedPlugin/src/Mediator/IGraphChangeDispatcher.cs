namespace Shared.Plugin.Mediator
{
    /// <summary>
    /// Defines a type that is used to dispatch graph changes.
    /// </summary>
    public interface IGraphChangeDispatcher
    {
        /// <summary>
        /// The type argument is constrained to GraphChangeBase types.
        /// </summary>
        void Dispatch<TGraphChange>(TGraphChange graphChange) where TGraphChange : GraphChangeBase;
    }
}
