/*
 * Declares a UL feeder configuration group type that keeps all base extensible group behaviour and
 * only supplies its own fixed identifier.
 */
using System;
using Siemens.Dalrilin.CPD.Product.Objects.FeederBase;
using Siemens.Dalrilin.CPD.Product.Objects.FeederBase.Modules;

namespace Siemens.Dalrilin.CPD.Product.Objects.FeederUl
{
    public class FeederConfigUlExtensibleGroupType : FeederConfigExtensibleGroupType
    {
        public static Guid GroupTypeId { get; } = new("4F685F81-6ECE-4B95-A855-A079E09B0B87");

        /// <summary>
        /// The static GroupTypeId lets callers compare group types without creating an instance.
        /// </summary>
        protected override Guid Id => GroupTypeId;

        public FeederConfigUlExtensibleGroupType(FeederGroupPropertiesModule properties, FeederConfigureModule config)
            : base(properties, config)
        {
        }
    }
}
