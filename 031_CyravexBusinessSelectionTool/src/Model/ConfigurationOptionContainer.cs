/*
 * Persists one flag, ConfigurationOptionsInitialized, alongside the base Identifiable data, and
 * raises a change notification with the old value whenever it is set. Serialization writes and
 * reads the flag under its member name. Clone builds a fresh container before copying properties
 * onto it.
 */
using System;
using System.Runtime.Serialization;

namespace Cyravex.Business.SelectionTool.Model
{
    /// <summary>
    /// Child of the solution that holds its <see cref="ConfigurationOption"/>s.
    /// </summary>
    [Serializable]
    public class ConfigurationOptionContainer : Identifiable
    {
        private bool _configurationOptionsInitialized;

        public ConfigurationOptionContainer()
        {
            Type = nameof(ConfigurationOptionContainer);
        }

        protected ConfigurationOptionContainer(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Must use the same key as GetObjectData; a stream without this entry makes GetBoolean
            // throw a SerializationException.
            ConfigurationOptionsInitialized = info.GetBoolean(nameof(ConfigurationOptionsInitialized));
        }

        /// <summary>
        /// Set once the default options were added, so that deleted ones are not made again.
        /// </summary>
        [Persistent]
        public bool ConfigurationOptionsInitialized
        {
            get { return _configurationOptionsInitialized; }
            set
            {
                var oldValue = _configurationOptionsInitialized;
                _configurationOptionsInitialized = value;
                NotifyPropertyChanged(() => ConfigurationOptionsInitialized, oldValue);
            }
        }

        /// <summary>
        /// The fresh container has Type set by its constructor before CopyPropertiesTo fills it
        /// from this instance.
        /// </summary>
        public override object Clone()
        {
            var clone = new ConfigurationOptionContainer();
            CopyPropertiesTo(clone);
            return clone;
        }

        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }

            base.GetObjectData(info, context);
            info.AddValue(nameof(ConfigurationOptionsInitialized), ConfigurationOptionsInitialized);
        }
    }
}
