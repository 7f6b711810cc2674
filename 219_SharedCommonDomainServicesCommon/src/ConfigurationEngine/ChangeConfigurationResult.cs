/*
 * Wraps the configuration produced by a configuration change, with a deep Clone and equality that
 * defers to the configuration's own Equals.
 */
using System;
using Siemens.Sizer.ConfigurationEngineInterface;
using Shared.Common.DomainModel;

namespace Shared.Common.DomainServices.Commons.ConfigurationEngine
{
    public class ChangeConfigurationResult : ICloneable<ChangeConfigurationResult>
    {
        #region Properties

        public IConfiguration Configuration { get; set; }

        #endregion

        #region Public methods

        /// <summary>
        /// A null configuration stays null in the copy; otherwise the copy holds the
        /// configuration's own clone.
        /// </summary>
        public ChangeConfigurationResult Clone()
        {
            var clone = new ChangeConfigurationResult();

            if (Configuration != null)
            {
                clone.Configuration = Configuration.Clone();
            }

            return clone;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (!(obj is ChangeConfigurationResult o))
            {
                return false;
            }

            // A null configuration equals only another null configuration.
            return object.Equals(Configuration, o.Configuration);
        }

        /// <summary>
        /// Yields 0 for a null configuration and otherwise the configuration's own hash, in line
        /// with the object.Equals comparison above.
        /// </summary>
        public override int GetHashCode()
        {
            var ret = 0;
            ret += Configuration?.GetHashCode() ?? 0;

            return ret;
        }

        #endregion
    }
}
