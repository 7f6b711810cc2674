/*
 * Abstract base for converter data objects that holds database adapters, a configurator, a
 * config-input builder, an order number, an optional converter id and the selected control mode,
 * all set once in the constructor. Derived classes use its protected helpers for three jobs:
 * reading DC-link data for a converter through the DC-link adapter, copying general converter
 * attributes into a DC-link dimensioning spec, and asking the configurator for a configuration
 * status built from the config input. Equality and hashing look at only four of the injected
 * values, so two instances with different adapters or configurators can still compare equal.
 */
using System;
using System.Threading;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.DCLink.DomainModel;
using Shared.DCLink.DomainServices.Interfaces.Database;
using Shared.DCLink.DomainServices.Interfaces.DomainClasses;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Converter.DomainServices.Common.IConverterDomainServicesImplementation
{
    public abstract class BaseConverterData : EqualityComparerBase<BaseConverterData>
    {
        public static readonly double DefaultVPMValue = 820;

        protected readonly ControlMode SelectedControlMode;
        /// <summary>
        /// Unlike the other members this is neither readonly nor set by the constructor, so it
        /// stays null until a derived class assigns it.
        /// </summary>
        protected ControlMode[] DefaultSupportedControlModes;

        protected IDBAdapterForDcLink DbAdapterForDcLink { get; }
        protected IDBAdapterForPortfolioSelection PortfolioSelectionQueries { get; }
        protected IConfigurator Configurator { get; }
        protected IConfigInputBuilder ConfigInputBuilder { get; }
        protected string PrimaryOrderNumber { get; }
        protected int? SelectedConverterId { get; }

        protected BaseConverterData(IDBAdapterForDcLink dbAdapterForDcLink, IDBAdapterForPortfolioSelection portfolioSelectionQueries,
            IConfigurator configurator, IConfigInputBuilder configInputBuilder, string primaryOrderNumber,
            int? selectedConverterId, ControlMode selectedControlMode)
        {
            DbAdapterForDcLink = dbAdapterForDcLink;
            PortfolioSelectionQueries = portfolioSelectionQueries;
            Configurator = configurator;
            ConfigInputBuilder = configInputBuilder;
            PrimaryOrderNumber = primaryOrderNumber;
            SelectedConverterId = selectedConverterId;
            SelectedControlMode = selectedControlMode;
        }

        #region Equals And Hash
        
        /// <summary>
        /// Only ConfigInputBuilder, the order number, the converter id and the control mode decide
        /// equality. The adapters and the configurator are ignored. The builder is compared through
        /// object.Equals, which treats two nulls as equal and otherwise defers to the builder's own
        /// Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is not BaseConverterData o)
            {
                return false;
            }

            if (ReferenceEquals(this, o))
            {
                return true;
            }
        
            if (!Equals(ConfigInputBuilder, o.ConfigInputBuilder))
            {
                return false;
            }

            if (!string.Equals(PrimaryOrderNumber, o.PrimaryOrderNumber))
            {
                return false;
            }

            // This is a lifted nullable comparison: two null ids count as equal, while a null id
            // and any value count as different.
            if (SelectedConverterId != o.SelectedConverterId)
            {
                return false;
            }

            if (SelectedControlMode != o.SelectedControlMode)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// This hashes exactly the four members Equals compares, so instances that are equal also
        /// get equal hashes.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(ConfigInputBuilder, PrimaryOrderNumber, SelectedConverterId, SelectedControlMode);
        }

        #endregion


        #region DbAdapterForDcLink Calls

        /// <summary>
        /// A null input yields an empty DcLinkData without touching the database, so callers always
        /// receive an object.
        /// </summary>
        protected DcLinkData GetDcLinkDataForConverter(BaseGeneralData baseGeneralData)
        {
            return baseGeneralData == null
                ? new DcLinkData()
                : DbAdapterForDcLink.GetDcLinkDataForConverter(baseGeneralData.OrderNumber,
                    baseGeneralData.ShortOptions, baseGeneralData.SeriesId);
        }

        /// <summary>
        /// This is static and does no database access: it only copies five fields of the general
        /// data, and a null input yields an empty spec.
        /// </summary>
        protected static ConverterDataForDcLinkDimSpec GetConverterDataForDcLinkDimSpec(BaseGeneralData baseGeneralData)
        {
            if (baseGeneralData == null)
            {
                return new ConverterDataForDcLinkDimSpec();
            }

            var orderNumber = baseGeneralData.OrderNumber;
            var shortOptions = baseGeneralData.ShortOptions;
            var seriesId = baseGeneralData.SeriesId;
            var coolingMethod = baseGeneralData.CoolingMethod;
            var frameSize = baseGeneralData.FrameSize;

            return new ConverterDataForDcLinkDimSpec
            {
                OrderNumber = orderNumber,
                ShortOptions = shortOptions,
                SeriesId = seriesId,
                CoolingMethod = coolingMethod,
                FrameSize = frameSize
            };
        }

        #endregion

        #region UpdateArticle and CE

        /// <summary>
        /// It returns null without calling the configurator when there is no builder or the builder
        /// yields no input. Otherwise the order numbers, context and culture of that input go to
        /// the status query together with the cancellation token.
        /// </summary>
        protected IConfigurationStatus GetConfigurationStatus(CancellationToken cancellationToken)
        {
            var configInput = ConfigInputBuilder?.CreateConfigInput();
            return configInput == null ? null : Configurator.GetStatus(configInput.OrderNumbers, configInput.ConfigContext, configInput.CultureInfo, cancellationToken);
        }

        #endregion
    }
}
