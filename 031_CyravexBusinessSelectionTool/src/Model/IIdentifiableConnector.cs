using Cyravex.Graph;

namespace Cyravex.Business.SelectionTool.Model
{
    /// <summary>
    /// Defines the interface of an identifiable's connector.
    /// </summary>
    /// <typeparam name="T">the identifiable type.</typeparam>
    // ReSharper disable once TypeParameterCanBeVariant
    public interface IIdentifiableConnector<T> : IEndToEndConnector<T> where T : Identifiable
    {
        /// <summary>
        /// Gets the identifiable object.
        /// </summary>
        /// <value>the identifiable object.</value>
        T Identifiable { get; }
    }
}
