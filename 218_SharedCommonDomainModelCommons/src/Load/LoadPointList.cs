using System;
using System.Collections.Generic;

namespace Shared.Common.DomainModel.Commons.Load
{
    /// <summary>
    /// List of <see cref="LoadPoint"/> contribution objects.
    /// </summary>
    [Serializable]
    public class LoadPointList : List<LoadPoint>
    {
        /// <summary>
        /// Plain list of load points; it exists as its own type so it can be marked serializable
        /// and referred to by name.
        /// </summary>
        public LoadPointList()
        {
        }

        public LoadPointList(int capacity)
            : base(capacity)
        {
        }
    }
}
