/*
 * Holds an axis's performance level and function modules on top of the PropertyContainer base,
 * with a field-by-field Clone and value equality.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.CE.DomainModel;
using Siemens.Sizer.Significance;

//Version.Added: 2025.02.
//Version.PreviousVersion: 2023.09.

namespace Desktop.Common.Infrastructure.ProjectMigration.V2023_09VersionObjects
{
    public class AxisPropertyContainer: PropertyContainer, IEquatable<AxisPropertyContainer>
        , ICloneable<AxisPropertyContainer>
    {
        public PerformanceLevel Performance { get; set; }
        public FunctionModuleContainer FunctionModules { get; set; }


        public AxisPropertyContainer Clone()
        {
            // FunctionModules is cloned only when present, so a null container stays null; a null
            // ItemId throws on Clone.
            return new AxisPropertyContainer
            {
                ItemId = (string)this.ItemId.Clone(),
                Performance = this.Performance,
                FunctionModules = this.FunctionModules?.Clone(),
            };
        }


        /// <summary>
        /// Equal when ItemId, Performance and FunctionModules match, the last through the default
        /// equality comparer, which treats two nulls as equal.
        /// </summary>
        public bool Equals(AxisPropertyContainer other)
        {
            return other != null &&
                   this.ItemId == other.ItemId &&
                   this.Performance == other.Performance &&
                   EqualityComparer<FunctionModuleContainer>.Default.Equals(this.FunctionModules, other.FunctionModules);
        }
        public override bool Equals(object obj)
        {
            return Equals(obj as AxisPropertyContainer);
        }

        /// <summary>
        /// Mixes the base hash with Performance and FunctionModules; HashCode.Combine accepts a
        /// null FunctionModules.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(base.GetHashCode(), this.Performance, this.FunctionModules);
        }
    }
}
