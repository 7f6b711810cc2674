/*
 * Assembles the parts of a load feeder report into one mutable object built through an inheritance
 * chain. InfeedPropertiesObject supplies Infeed, MainSwitchPropertiesObject adds MainSwitch, and
 * LoadFeederPropertiesObject adds the load, feeder, protector, device, disclaimer and infobox
 * sections. Callers fill every property after construction through its setter. None are set by
 * these classes.
 */
using System.Diagnostics.CodeAnalysis;
using Siemens.Dalrilin.CPD.Product.Reporting.Objects.Devices;
using Siemens.Dalrilin.CPD.Product.Reporting.Objects.FeederProperties;
using Siemens.Dalrilin.CPD.Product.Reporting.Objects.MainSwitch;
using Siemens.Dalrilin.CPD.Product.Reporting.Objects.ElectricalLoadProperties;
using Siemens.Dalrilin.CPD.Product.Reporting.Objects.Infeed;
using Siemens.Dalrilin.CPD.Product.Reporting.Objects.Disclaimer;
using Siemens.Dalrilin.CPD.Product.Reporting.Objects.Infobox;
using Siemens.Dalrilin.CPD.Product.Reporting.Objects.LoadgroupProtector;
namespace Siemens.Dalrilin.CPD.Product.Reporting.Objects.LoadFeederProperties
{
    [SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Global")]
    [SuppressMessage("ReSharper", "MemberCanBePrivate.Global")]
    public class MainSwitchPropertiesObject : InfeedPropertiesObject
    {
        public MainSwitchObject MainSwitch { get; set; }
    }
    [SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Global")]
    [SuppressMessage("ReSharper", "MemberCanBePrivate.Global")]
    public class InfeedPropertiesObject
    {
        public InfeedObject Infeed { get; set; }
    }

    [SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Global")]
    [SuppressMessage("ReSharper", "MemberCanBePrivate.Global")]
    public class LoadFeederPropertiesObject : MainSwitchPropertiesObject
    {
        public ElectricalLoadPropertiesObject ElectricalLoadProperties { get; set; }
        public FeederPropertiesObject FeederProperties { get; set; }
        public LoadgroupProtectorReportObject LoadgroupProtector { get; set; }
        public DevicesObject Devices { get; set; }
        public DisclaimerObject Disclaimer { get; set; }
        public InfoboxObject Infobox { get; set; }
        public string Name { get; set; }
        public string Bookmark { get; set; }
        /// <summary>
        /// These flags are only stored here. Whatever reads them decides which sections apply.
        /// </summary>
        public bool IsUserDefinedLoad { get; set; }
        public bool IsSoftStarter { get; set; }
    }
}
