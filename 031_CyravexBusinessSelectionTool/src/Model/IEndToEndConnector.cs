using System;

namespace Cyravex.Business.SelectionTool.Model
{
    /// <summary>
    /// Defines a connector between two end points.
    /// </summary>
    /// <typeparam name="T">the end point type.</typeparam>
    // ReSharper disable once TypeParameterCanBeVariant
    public interface IEndToEndConnector<T>
    {
        /// <summary>
        /// Gets the type of the end point.
        /// </summary>
        Type EndPointType { get; }
    }
}
