using System;
using Cyravex.Graph;

namespace Cyravex.Business.SelectionTool.Model
{
    /// <summary>
	/// Connector typed by the <see cref="Identifiable"/> it connects.
	/// </summary>
	/// <typeparam name="T">The typed class of the connected class.</typeparam>
    public class IdentifiableConnector<T> : Identifiable, IIdentifiableConnector<T> where T : Identifiable
    {
        /// <summary>
        /// The connector itself is cast to T, so this throws if the runtime type is not a T.
        /// </summary>
        public T Identifiable
        {
            get { return (T)(object)this; }
        }

		public Type EndPointType
		{
			get { return typeof(T); }
		}
	}
}
