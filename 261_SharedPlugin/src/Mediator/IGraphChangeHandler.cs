namespace Shared.Plugin.Mediator
{
    /// <summary>
    /// Defines a type that can handle graph changes.
    /// </summary>
    /// <typeparam name="TGraphChange">The type of graph change that this type can handle.</typeparam>
    public interface IGraphChangeHandler<in TGraphChange> : IGraphChangeHandler where TGraphChange : GraphChangeBase
    {
        /// <summary>
        /// Contravariant parameter, so a handler for a base change type also serves derived
        /// changes.
        /// </summary>
        void Handle(TGraphChange graphChange);
    }
}
