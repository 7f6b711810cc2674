/*
 * Holds one outcome of the DC UPS configurator: the main module and battery articles, the
 * configuration type, and the buffer and recharge times. Main module, battery and type are
 * settable and marked with DataMember names, while both times are get-only and set solely through
 * a constructor.
 */
using System.Runtime.Serialization;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Shared.Units;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core
{
    public class ConfiguratorResult
    {
        [DataMember(Name = "mainModule")]
        public Article MainModule { get; set; }
        
        [DataMember(Name = "battery")]
        public Article Battery { get; set; }

        [DataMember(Name = "configurationType")]
        public ConfigurationType ConfigurationType { get; set; }

        /// <summary>
        /// Get-only and without a DataMember attribute, so only the constructors give it a value.
        /// </summary>
        public ValueWithUnit BufferTime { get; }

        public ValueWithUnit RechargeTime { get; }

        public ConfiguratorResult(Article mainModule, Article battery, ConfigurationType configurationType,
                                  ValueWithUnit bufferTime, ValueWithUnit rechargeTime)
        {
            MainModule = mainModule;
            Battery = battery;
            this.ConfigurationType = configurationType;
            BufferTime = bufferTime;
            RechargeTime = rechargeTime;
        }

        /// <summary>
        /// Fills every property with a placeholder: articles built from "dummy", the Standard type,
        /// and times from ValueWithUnit.CreateNull in seconds.
        /// </summary>
        public ConfiguratorResult()
        {
            MainModule = new Article("dummy");
            Battery = new Article("dummy");
            ConfigurationType = ConfigurationType.Standard;
            BufferTime = ValueWithUnit.CreateNull(Unit.Second);
            RechargeTime = ValueWithUnit.CreateNull(Unit.Second);
        }
    }
}
