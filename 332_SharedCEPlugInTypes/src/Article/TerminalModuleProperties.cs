// The stored properties of a terminal-module article of a control unit (115's TerminalModuleConfig stores and
// restores them, 115's ControlUnitAdapter and 125's migration write them).
using System;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.PlugIn.Article;

namespace Shared.CE.PlugIn.Types.Article
{
    public class TerminalModuleProperties : ArticleStoreProperties, IEquatable<TerminalModuleProperties>
    {
        public PerformanceLevel PerformanceLevel { get; set; }

        public DateTime CreationTime { get; set; }

        public bool Equals(TerminalModuleProperties? other)
        {
            return base.Equals(other) && PerformanceLevel == other!.PerformanceLevel && CreationTime == other.CreationTime;
        }

        public override bool Equals(object? obj) => obj is TerminalModuleProperties other && other.GetType() == GetType() && Equals(other);

        public override int GetHashCode() => HashCode.Combine(base.GetHashCode(), PerformanceLevel, CreationTime);
    }
}
