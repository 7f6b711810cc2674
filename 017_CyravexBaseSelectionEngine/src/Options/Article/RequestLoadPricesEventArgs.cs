using System;
using System.Collections.Generic;
using Cyravex.SelectionEngine.Core.Configuration.Options;

namespace Cyravex.Base.SelectionEngine.Options.Article
{
    /// <summary>
    /// Names the parts of an article list whose prices are to be loaded.
    /// </summary>
    public class RequestLoadPricesEventArgs : EventArgs
    {
        public RequestLoadPricesEventArgs(IEnumerable<IConfigurationPart> forConfigurationParts)
        {
            ForConfigurationParts = forConfigurationParts;
        }

        public IEnumerable<IConfigurationPart> ForConfigurationParts { get; }
    }
}
