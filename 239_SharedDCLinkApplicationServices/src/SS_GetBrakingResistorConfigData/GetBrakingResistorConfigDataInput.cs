/*
 * Wraps one configuration object as the input for reading braking resistor configuration data.
 * Cloning calls the configuration's own Clone, and equality delegates to ObjectsEqual on the two
 * configurations. The hash is taken from the configuration alone.
 */
using System;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.UnitHandling;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.DCLink.ApplicationServices.SS_GetBrakingResistorConfigData
{
    public class GetBrakingResistorConfigDataInput : EqualityComparerBase<GetBrakingResistorConfigDataInput>, ICloneable<GetBrakingResistorConfigDataInput>
    {
        public IConfiguration Configuration { get; }
        
        public GetBrakingResistorConfigDataInput(IConfiguration configuration)
        {
            Configuration = configuration;
        }

        public GetBrakingResistorConfigDataInput Clone()
        {
            // The null-conditional call lets a null configuration clone to a null one instead of
            // throwing.
            return new GetBrakingResistorConfigDataInput(
                Configuration?.Clone()
            );
        }

        /// <inheritdoc />
        protected bool Equals(GetBrakingResistorConfigDataInput other)
        {            
            return this.Configuration.ObjectsEqual(other.Configuration);
        }

        /// <inheritdoc/>
        public override bool Equals(object? obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // The exact runtime type must match because the class is not sealed. A derived
            // instance never equals a base one, even if their configurations match.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((GetBrakingResistorConfigDataInput)obj);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            return HashCode.Combine(
                this.Configuration
                );
        }

    }
}
