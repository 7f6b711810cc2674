/*
 * Supplies the order list with a text, a picture and maker data for each row, chosen by the kind
 * of device or container that the row's first article sits in. Each row entry point takes that
 * article, branches on its parent device's type id or its parent container's type string, and
 * hands off to a helper that reads the project, values stored on the article, or a database
 * adapter resolved through Resolver. Resolver, Project and FeatureService are assigned from
 * outside after construction. The private helpers use them without null checks, so a missing one
 * throws. Every row entry point catches all exceptions and returns its default: empty text, no
 * graphic or no maker info.
 */
using Desktop.CE.UI.Backend.ControlUnitControllers;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.PlugIn.Types.Extensions;
using Desktop.Common.UI.Backend.Helpers;
using Desktop.Converter.UI.Backend.FrequencyConverter.Controllers;
using Desktop.Converter.UI.Backend.LineModule.Controllers;
using Desktop.Converter.UI.Backend.MotorModule.Controllers;
using Desktop.Cable.UI.Backend.ConnectionSelection.Common;
using Desktop.DCLink.UI.Backend.Arrangement.BrakingModule;
using Desktop.DCLink.UI.Backend.ControlSupplyModule;
using Desktop.DQ.PlugIn.Types.Article;
using Desktop.DQ.UI.Backend.Helpers;
using Desktop.Motor.UI.Backend.Helpers;
using Desktop.Motor.UI.Backend.Helpers.Alien;
using Desktop.Motor.UI.Backend.Helpers.interfaces;
using Cyravex.Plugin;
using Cyravex.Shared.FeatureFlag;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Base.GuidPool;
using Shared.Cable.DomainServices.Interfaces.Database;
using Shared.CE.DomainServices.Interfaces.Database;
using Shared.CE.Infrastructure.Factories.Interfaces;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetFreqConvData4OrderList;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.DCLink.DomainModel;
using Shared.DCLink.DomainServices.Interfaces.Database;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.DQ.DomainServices.Interfaces.Database;
using Shared.Motor.ApplicationServices.SS_GetDriveSystemDataForOrderList;
using Shared.Plugin;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.Significance;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Media.Imaging;
using Features = Shared.Plugin.Features;

namespace Desktop.Plugin
{
    /// <summary>
    /// Article data provider for the plugin host. The overloads that receive only an order number
    /// return null, and all real work happens in the overloads that also receive the articles of an
    /// order list row.
    /// </summary>
    public class SizerArticleDataProvider : PluginArticleDataProvider
    {
        /// <summary>
        /// Starting value of the text entry point, and the result for device types that no branch
        /// matches.
        /// </summary>
        private const string DefaultArticleText = "";

        /// <summary>
        /// Resolver starts out null, so every row entry point returns its default until the host
        /// assigns one.
        /// </summary>
        public SizerArticleDataProvider()
        {
            Resolver = null;
        }

        /// <summary>
        /// Source of every service used here. The row entry points check it for null, while the
        /// private helpers assume it is set and use it with the null-forgiving operator.
        /// </summary>
        public IInstanceProvider? Resolver { get; set; }
 
        /// <summary>
        /// Project model in which axes, DC links and control units are looked up. Helpers
        /// dereference it without a check, so a null value surfaces as an exception, which the row
        /// entry points catch.
        /// </summary>
        public IProject? Project { get; set; }

        /// <summary>
        /// Queried for the mode of the article-text logging feature. The result is reduced to a
        /// bool and passed to several order list helpers.
        /// </summary>
        public IFeatureService? FeatureService { get; set; }

        /// <summary>
        /// Resolves the group of the article's device. A missing group throws instead of returning
        /// null, so callers use the result directly.
        /// </summary>
        private static IReadOnlyGroup GetGroupOfArticle(IReadOnlyArticle article)
        {
            IReadOnlyGroup? group = article.GetDevice().GetGroup();
            if (group == null)
            {
                throw new InvalidOperationException("Could not find group in which device should be");
            }
            return group;
        }

        /// <summary>
        /// Looks up an axis in the project, using the group's id as the axis id. A missing axis
        /// throws, so the returned value is never null, even though callers store it in nullable
        /// variables.
        /// </summary>
        private IReadOnlyAxis GetAxisFromGroup(IReadOnlyGroup group)
        {
            IReadOnlyAxis? axis = Project!.GetAxis(group.Id);
            if (axis == null)
            {
                throw new InvalidOperationException("Could not find axis in project");
            }
            return axis;
        }

        /// <inheritdoc />
        public override string? GetArticleText(string mlfb, CultureInfo culture)
        {
            // The overload without articles gives no text. Only the overload that takes the row's
            // articles produces one.
            return null;
        }

        /// <inheritdoc />
        public override string? GetArticleTextShort(string mlfb, CultureInfo culture)
        {
            // Like the long text, the short text without articles is always null.
            return null;
        }

        /// <inheritdoc />
        public override string? GetArticleText(string mlfb, CultureInfo culture, IEnumerable<IReadOnlyArticle> articles)
        {
            // IMPORTANT: This method is called for every row in the order list, so avoid expensive code in this method.
            string? articleDescription = DefaultArticleText;
            // Any exception from resolving services or from the helpers is caught. The method then
            // returns whatever articleDescription held at that moment, which is normally the empty
            // default.
            try
            {
                // With no resolver or no article list, the empty default is returned. Only the
                // first article of the sequence is examined, and later articles do not affect the
                // text.
                if (Resolver != null && articles != null)
                {
                    IReadOnlyArticle? article = articles.FirstOrDefault();

                    if (article != null)
                    {
                        // An article attached to a device is described by device type. The
                        // globalization service is resolved here and passed down for translations
                        // and for the current culture.
                        IReadOnlyDevice? parentDevice = article.GetDevice();
                        if (parentDevice != null)
                        {
                            articleDescription = GetArticleDescriptionWithParentDevice(parentDevice, article, Resolver.Resolve<ISizerDesktopGlobalization>());
                        }
                        else
                        {
                            // An article with no device but with a parent container, such as DC
                            // link parts, braking modules or cable connections, is described by
                            // container type. With neither a device nor a container, the default
                            // text stays.
                            IReadOnlyArticleContainer? parentArticleContainer = article.GetParentContainer();
                            if (parentArticleContainer != null)
                            {
                                articleDescription = GetArticleDescriptionWithParentArticleContainer(culture, parentArticleContainer,
                                                                                                     articleDescription, article);
                            }
                        }
                    }
                    else
                    {
                        // When the sequence is empty, the order number alone is used. It is looked
                        // up through the DriveCliq helper first. If that yields null or empty, it
                        // is tried as a cable additional article, which may still give null.
                        articleDescription = DriveCliqOrderListHelper.GetArticleDescriptionForDqFromDatabase(mlfb, Resolver.Resolve<IDBAdapterForDriveCliq>(), Resolver.Resolve<ISizerDesktopGlobalization>());
                        if (string.IsNullOrEmpty(articleDescription))
                        {
                            articleDescription = GetArticleTextForCableAdditionalArticle(mlfb);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return articleDescription;
        }

        /// <summary>
        /// Picks the text for an article whose parent is a container rather than a device. The
        /// DriveCliq check runs first and overrides the container type. Otherwise the container
        /// type string selects a helper. An unknown type returns the articleDescription passed in,
        /// which from the caller is the empty default.
        /// </summary>
        private string GetArticleDescriptionWithParentArticleContainer(System.Globalization.CultureInfo culture,
                                                                       IReadOnlyArticleContainer parentArticleContainer,
                                                                       string articleDescription, IReadOnlyArticle article)
        {
            if (TryHandleDriveCliqArticleText(article, out string articleText))
            {
                return articleText;
            }
            
            // Container types are compared with ordinal, case-sensitive string equality. A type
            // spelled any other way falls through and keeps the passed-in text.
            if (parentArticleContainer.ContainerType == "BrakingModule")
            {
                articleDescription = GetArticleTextForBrakingModule(article, parentArticleContainer, culture);
            }
            else if (parentArticleContainer.ContainerType == "DcLinkArrangement"
                     || parentArticleContainer.ContainerType == "TerminalAdapter"
                     || parentArticleContainer.ContainerType == "DcLink24VConsumerGroup"
                     || parentArticleContainer.ContainerType == "DcLink24VOrderableTerminalAdapter"
                     || parentArticleContainer.ContainerType == "DCLinkBridgesPack")
            {
                // All five DC link container kinds share one accessory lookup keyed by the
                // article's hyphen-free order number.
                articleDescription = GetArticleTextForDcLinkAccessories(article);
            }
            else if (parentArticleContainer.ContainerType == "CapacitorModule")
            {
                // Capacitor modules have their own database record type, read with the same DC
                // link adapter.
                articleDescription = GetArticleTextForCapacitorModule(article);
            }
            else if (parentArticleContainer.ContainerType == "PowerConnection"
                     || parentArticleContainer.ContainerType == "SignalConnection"
                     || parentArticleContainer.ContainerType == "BrakeConnection"
                     || parentArticleContainer.ContainerType == "TemperatureConnection"
                     || parentArticleContainer.ContainerType == "FirstMachineEncoderConnection"
                     || parentArticleContainer.ContainerType == "SecondMachineEncoderConnection")
            {
                // The six connection kinds (power, signal, brake, temperature, and first and
                // second machine encoder) all go through the same cable text path with the
                // caller's culture.
                articleDescription = GetArticleTextForCableConnection(article, culture);
            }
            return articleDescription;
        }
        
        /// <summary>
        /// Selects the text for an article from its parent device's type id. The id is compared as
        /// an exact string against the ToString() form of each known device type id. The frequency
        /// converter, line module, motor module and control unit branches take the culture from the
        /// globalization service rather than from the culture given to the public entry point. An
        /// unmatched type yields the empty default.
        /// </summary>
        private string GetArticleDescriptionWithParentDevice(IReadOnlyDevice parentDevice, IReadOnlyArticle article, ISizerGlobalization globalization)
        {
            string deviceTypeId = parentDevice.DeviceType.DeviceTypeId;

            string articleDescription;
            if (deviceTypeId == Guids4Plugin.RotaryMotorDeviceTypeId.ToString())
            {
                // Rotary motor articles, including DriveCliq articles of that device, are handled
                // by the motor text path.
                articleDescription = GetArticleTextForMotor(article);
            }
            else if (deviceTypeId == Guids4Plugin.DriveSystemDeviceTypeId.ToString())
            {
                articleDescription = GetArticleTextForDriveSystem(article);
            }
            else if (deviceTypeId == Guids4Plugin.AlienMotorDeviceTypeId.ToString())
            {
                // Alien motors receive the globalization service itself, because their helper
                // builds the text from the axis and translations only.
                articleDescription = GetArticleTextForAlienMotor(article, globalization);
            }
            else if (deviceTypeId == Guids4Plugin.FrequencyConverterDeviceTypeId.ToString())
            {
                articleDescription = GetArticleTextForFreqConv(article, globalization.GetCurrentCulture());
            }
            else if (deviceTypeId == Guids4Plugin.LineModuleDeviceTypeId.ToString())
            {
                articleDescription = GetArticleTextForLineModule(article, globalization.GetCurrentCulture());
            }
            else if (deviceTypeId == Guids4Plugin.MotorModuleDeviceTypeId.ToString())
            {
                articleDescription = GetArticleTextForMotorModule(article, globalization.GetCurrentCulture());
            }
            else if (deviceTypeId == Guids4Plugin.ControlUnitDeviceTypeId.ToString())
            {
                articleDescription = GetArticleTextForControlUnit(article, globalization.GetCurrentCulture());
            }
            else if (deviceTypeId == Guids4Plugin.DcLink24VDeviceTypeId.ToString())
            {
                // DC link 24V devices serve both line-module-like containers and accessory
                // containers, and the helper decides between them by container type.
                articleDescription = GetArticleTextForDcLink24V(article, globalization);
            }
            else if(deviceTypeId == Guids4Plugin.CsmDeviceTypeId.ToString())
            {
                // The control supply module branch also receives the globalization service for
                // translation and culture.
                articleDescription = GetArticleTextForControlSupplyModule(article, globalization);
            }
            else
            {
                articleDescription = DefaultArticleText;
            }

            return articleDescription;
        }
        
        /// <summary>
        /// Articles in a Csm24VConsumerGroup container are looked up as DC link accessories by
        /// their hyphen-free order number. All other articles of the device go to the CSM order
        /// list helper, which receives no article or order number, only services, the logging flag
        /// and the culture.
        /// </summary>
        private string GetArticleTextForControlSupplyModule(IReadOnlyArticle article,
            ISizerGlobalization globalization)
        {
            IReadOnlyArticleContainer? container = article.GetParentContainer();
            if (container != null && container.ContainerType == "Csm24VConsumerGroup")
            {
                var dcLinkAccessoryData = Resolver!.Resolve<IDBAdapterForDcLink>()
                    .GetDcLinkAccessoryData(ArticleWithQuantity.RemoveHyphens(article.Mlfb));
                // A found record is rendered as its translated series name, a comma and a space,
                // then its translated description; for example "series" and "description" give
                // "series, description". A missing record gives the translation of
                // ID_Product_Not_Available.
                return dcLinkAccessoryData != null ? globalization.GetTranslatedText(dcLinkAccessoryData.SeriesName, true) + ", " +
                                                     globalization.GetTranslatedText(dcLinkAccessoryData.Description, true) : globalization.GetTranslatedText("ID_Product_Not_Available", true);
            }

            // Logging counts as on only when the feature mode equals EnabledMode. Any other mode
            // passes false.
            bool enableArticleTextLogging = FeatureService!.GetMode(Features.EnableArticleTextLogging.Instance) ==
                                         Features.EnableArticleTextLogging.EnabledMode;

            return Desktop.DCLink.UI.Backend.ControlSupplyModule.ControlSupplyModuleOrderListHelper.
                GetArticleDescriptionForCsm(
                    Resolver!.Resolve<IDbAdapterForCsm>(),
                    Resolver.Resolve<ISizerDesktopGlobalization>(),
                    Resolver.Resolve<ISizerLogging>(),
                    enableArticleTextLogging, globalization.GetCurrentCulture());
        }
        
        /// <summary>
        /// Provides all article texts for <see cref="IReadOnlyArticle"/> which are part of a
        /// cable connection.
        /// </summary>
        /// <param name="article">The data of the article.</param>
        /// <param name="culture">The specific <see cref="CultureInfo"/>.</param>
        /// <returns>The article text.</returns>
        private string GetArticleTextForCableConnection(IReadOnlyArticle? article, System.Globalization.CultureInfo culture)
        {
            // A null article gives an empty string rather than an exception.
            if (article == null)
            {
                return string.Empty;
            }

            // A cable additional article is recognized by its order number alone, and that check
            // takes priority over the connection role stored on the article.
            string? articleText = GetArticleTextForCableAdditionalArticle(article.Mlfb);
            if (!string.IsNullOrEmpty(articleText))
            {
                return articleText;
            }

            // The article's role within the connection is read back from the enum value stored on
            // the article under the ArticleAtConnectionType key.
            var cableType = SerializationHelperCommons.RestoreEnum<ArticleAtConnectionType>(article, "ArticleAtConnectionType");
            // The cable products of a connection (106's Cable stores length and description on
            // them): the basic cable and its extension cables.
            if (cableType == ArticleAtConnectionType.BasicCable || cableType == ArticleAtConnectionType.FirstExtensionCable
                || cableType == ArticleAtConnectionType.SecondExtensionCable || cableType == ArticleAtConnectionType.ThirdExtensionCable)
            {
                // The basic cable and its three extension cables are built from stored
                // description, length and connector values.
                articleText = GetArticleTextForCableProduct(article, culture);
            }
            else
            {
                // External power cable accessories and precabled accessory cables carry their
                // complete text in the stored CableDescription value.
                if (cableType == ArticleAtConnectionType.ExternalPowerCable_Accessory 
                    || cableType == ArticleAtConnectionType.DffePrecabled_Accessory_Cable)
                {
                    articleText = GetArticleTextWithDescriptionStoredInArticle(article);
                }
                else
                {
                    // Any other connection role gives an empty text.
                    articleText = string.Empty;
                }
            }

            return articleText;
        }

        /// <summary>
        /// Returns the stored CableDescription unchanged, with no translation or formatting.
        /// Precondition.IsNotNull checks that the value was stored before it is returned.
        /// </summary>
        private string GetArticleTextWithDescriptionStoredInArticle(IReadOnlyArticle article)
        {
            string? description = SerializationHelperCommons.RestoreString(article, "CableDescription");
            Precondition.IsNotNull(description, nameof(description));
            return description!;
        }

        /// <summary>
        ///     Gets the description for additional product.
        /// </summary>
        /// <param name="orderNumber">The order number.</param>
        /// <returns>The cable additional product text, if it could be retrieved.</returns>
        private string? GetArticleTextForCableAdditionalArticle(string orderNumber)
        {
            if (string.IsNullOrEmpty(orderNumber))
            {
                return string.Empty;
            }
            // Hyphens are removed so that the database lookup receives the plain order number.
            orderNumber = ArticleWithQuantity.RemoveHyphens(orderNumber);
            IDBAdapterForCables dbAdapter = Resolver!.Resolve<IDBAdapterForCables>();

            var cableAdditionalProduct = dbAdapter.GetCableAdditionalArticleFromOrderNumber(orderNumber);
            return cableAdditionalProduct?.ArticleText;
        }
        
        /// <summary>
        /// Builds a cable product text from four stored values. Description and length must be
        /// present, and the motor-side and converter-side connector values may be null. A length
        /// without a value is passed as 0; otherwise the inner double is unwrapped, so a stored
        /// length of 5 is passed as 5d.
        /// </summary>
        private string GetArticleTextForCableProduct(IReadOnlyArticle article, System.Globalization.CultureInfo culture)
        {
            string? description =
                SerializationHelperCommons.RestoreString(article, "CableDescription");
            Precondition.IsNotNull(description, nameof(description));

            SZDouble? cableLength = SerializationHelperCommons.RestoreSZDouble(article, "CableLength");
            Precondition.IsNotNull(cableLength, nameof(cableLength));

            string? glandMotorside = SerializationHelperCommons.RestoreString(article, "CableConnectorMotorSide");
            string? glandConverter = SerializationHelperCommons.RestoreString(article, "CableConnectorConverterSide");

            return CableOrderListHelper.GetCableProductArticleText(Resolver!.Resolve<ISizerDesktopGlobalization>(),
                                                                   cableLength.HasValue ? cableLength.Value.Value : 0d, description,
                                                                   glandMotorside, glandConverter);
        }

        /// <inheritdoc />
        public override string? GetArticleTextShort(string mlfb, CultureInfo culture, IEnumerable<IReadOnlyArticle> articles)
        {
            // The short text for a row is the same as the full text, including its null or empty
            // defaults.
            string? articleDescription = GetArticleText(mlfb, culture, articles);
            return articleDescription;
        }

        /// <summary>
        /// Produces the text for rotary motor articles, and also for ELV integrated drive systems
        /// through GetArticleText4ElvIntegrated. DriveCliq articles are handled first. Otherwise
        /// the axis of the article's group is found, a description strategy is resolved by article
        /// type and motor kind, and the text builder combines the axis, the order number and that
        /// strategy.
        /// </summary>
        private string GetArticleTextForMotor(IReadOnlyArticle article)
        {
            if (article == null)
            {
                return string.Empty;
            }

            if (TryHandleDriveCliqArticleText(article, out string articleText))
            {
                return articleText;
            }
            
            // Both lookups throw when the group or axis is missing, so the null check that follows
            // never returns early.
            IReadOnlyGroup group = GetGroupOfArticle(article);
            IReadOnlyAxis? axis = GetAxisFromGroup(group);

            if (axis == null)
            {
                return string.Empty;
            }
            // A builder that resolves to null gives an empty text.
            IArticleDescriptionTextBuilder? articleDescriptionBuilder = Resolver!.Resolve<IArticleDescriptionTextBuilder>();
            if (articleDescriptionBuilder == null)
            {
                return string.Empty;
            }

            IArticleDescription? articleDescription = null;
            IAdditionalProductDescription? additionalProductDescription = null;

            ArticleType articleType = article.GetArticleType();
            // For a primary product the strategy is chosen in this order: linear motor axis, then
            // an article inside an AdapterGearbox container, then a portfolio whose gearbox
            // setting marks a direct gearbox motor, and otherwise the non-geared description. The
            // first match wins, so a linear motor axis uses the linear description even inside an
            // AdapterGearbox container.
            if (articleType.Equals(ArticleType.PrimaryProduct))
            {
                if (axis.IsAxis4LinearMotor())
                {
                    articleDescription = Resolver.Resolve<ILinearMotorArticleDescription>();
                }
                else if (article.GetParentContainer()?.ContainerType == "AdapterGearbox")
                {
                    articleDescription = Resolver.Resolve<IAdapterAndGearBoxArticleDescription>();
                }
                else if (axis.GetPortfolioSettings().GetGearBoxForPortfolio().MotorTypeIsDirectGearBoxMotor)
                {
                    articleDescription = Resolver.Resolve<IGearedArticleDescription>();
                }
                else
                {
                    articleDescription = Resolver.Resolve<INonGearedArticleDescription>();
                }
            }

            // For an additional product only the additional-product strategy is set, and
            // articleDescription stays null. Articles of any other type pass both values as null
            // to the builder.
            if (articleType.Equals(ArticleType.AdditionalProduct))
            {
                if (axis.IsAxis4LinearMotor())  
                {
                    additionalProductDescription = Resolver.Resolve<IAdditionalLinearProductDescription>();
                }
                else
                {
                    additionalProductDescription = Resolver.Resolve<IAdditionalProductDescription>();
                }
            }

            return articleDescriptionBuilder.GetArticleDescription(axis, article.Mlfb, articleDescription,
                                                                   additionalProductDescription);
        }
        
        /// <summary>
        /// Routes drive system articles. Primary products in a Motor container use the motor path
        /// and those in an Inverter container use the inverter path. Every non-primary article uses
        /// the motor path. A primary product in any other container returns an empty text.
        /// </summary>
        private string GetArticleTextForDriveSystem(IReadOnlyArticle article)
        {
            string articleDescription = string.Empty;

            ArticleType articleType = article.GetArticleType();
            if (ArticleType.PrimaryProduct == articleType)
            {
                IReadOnlyArticleContainer container = article.GetParentContainer();
                if (container.ContainerType == "Motor")
                {
                    return GetArticleTextForDriveSystemMotorAndAdditional(article);
                }

                if (container.ContainerType == "Inverter")
                {
                    return GetArticleTextForDriveSystemInverter(article);
                }
            }
            else
            {
                return GetArticleTextForDriveSystemMotorAndAdditional(article);
            }

            return articleDescription;
        }

        /// <summary>
        /// After the DriveCliq check, only articles directly in a Motor container get a
        /// description. That description depends on the axis and globalization only, not on the
        /// order number, and all other alien motor articles return empty.
        /// </summary>
        private string GetArticleTextForAlienMotor(IReadOnlyArticle article, ISizerGlobalization globalization)
        {
            if (TryHandleDriveCliqArticleText(article, out string articleText))
            {
                return articleText;
            }
            
            string articleDescription = string.Empty;

            if (article.GetParentContainer().ContainerType == "Motor")
            {
                IReadOnlyGroup group = GetGroupOfArticle(article);
                IReadOnlyAxis? axis = GetAxisFromGroup(group);
                return AlienOrderListHelper.GetArticleDescription(axis, globalization);
            }

            return articleDescription;
        }

        /// <summary>
        /// ELV integrated axes reuse the rotary motor text. All other axes go to the drive system
        /// motor helper with the article type, order number, configurator, translation, logging
        /// services and the logging flag.
        /// </summary>
        private string GetArticleTextForDriveSystemMotorAndAdditional(IReadOnlyArticle article)
        {
            IReadOnlyGroup group = GetGroupOfArticle(article);
            IReadOnlyAxis? axis = GetAxisFromGroup(group);

            if (axis.IsAxis4ElvIntegrated())
            {
                return GetArticleText4ElvIntegrated(article);
            }

            bool enableArticleTextLogging = FeatureService!.GetMode(Features.EnableArticleTextLogging.Instance) ==
                                         Features.EnableArticleTextLogging.EnabledMode;
            IConfigurator? configurator = Resolver!.Resolve<IConfigurator>();
            return DriveSystemMotorOrderListHelper.GetArticleDescription(axis, article.GetArticleType(),
                Resolver.Resolve<IServiceBase<GetDriveSystemDataForOrderListInput, GetDriveSystemDataForOrderListResult>>(),
                article.Mlfb, configurator,
                Resolver.Resolve<ISizerDesktopGlobalization>(), Resolver.Resolve<ISizerLogging>(),
                enableArticleTextLogging);
        }

        /// <summary>
        /// The inverter text comes from the frequency converter helper. The culture is taken from
        /// the resolved globalization service, not from the caller.
        /// </summary>
        private string GetArticleTextForDriveSystemInverter(IReadOnlyArticle article)
        {
            IReadOnlyGroup group = GetGroupOfArticle(article);
            IReadOnlyAxis? axis = GetAxisFromGroup(group);
            bool enableArticleTextLogging = FeatureService!.GetMode(Features.EnableArticleTextLogging.Instance) ==
                                         Features.EnableArticleTextLogging.EnabledMode;

            ArticleType articleType = article.GetArticleType();
            return FreqConvOrderListHelper.GetArticleDescription4DriveSystemInverter(axis,
                articleType,
                Resolver!.Resolve<ISS_GetFreqConvData4OrderList>(),
                Resolver.Resolve<IConfigInputBuilderFactory>(),
                Resolver.Resolve<IDBAdapterForFreqConv>(), article.Mlfb, Resolver.Resolve<IConfigurator>(),
                Resolver.Resolve<ISizerDesktopGlobalization>(),
                Resolver.Resolve<ISizerLogging>(), enableArticleTextLogging, Resolver.Resolve<ISizerDesktopGlobalization>().GetCurrentCulture());
        }

        /// <summary>
        /// ELV integrated drive systems share the rotary motor path, including its DriveCliq check
        /// and strategy selection.
        /// </summary>
        private string GetArticleText4ElvIntegrated(IReadOnlyArticle article)
        {
            return GetArticleTextForMotor(article);
        }

        /// <summary>
        /// After the DriveCliq check, the frequency converter helper receives the axis, article
        /// type, order number, configuration services and the culture passed in.
        /// </summary>
        private string GetArticleTextForFreqConv(IReadOnlyArticle article, CultureInfo cultureInfo)
        {
            if (TryHandleDriveCliqArticleText(article, out string articleText))
            {
                return articleText;
            }

            IReadOnlyGroup group = GetGroupOfArticle(article);
            IReadOnlyAxis? axis = GetAxisFromGroup(group);
            bool enableArticleTextLogging = FeatureService!.GetMode(Features.EnableArticleTextLogging.Instance) ==
                                         Features.EnableArticleTextLogging.EnabledMode;
            ArticleType articleType = article.GetArticleType();
            return FreqConvOrderListHelper.GetArticleDescription4FreqConv(axis, articleType,
                                                                          Resolver!.Resolve<ISS_GetFreqConvData4OrderList>(),
                                                                          Resolver.Resolve<IConfigInputBuilderFactory>(),
                                                                          article.Mlfb, Resolver.Resolve<IConfigurator>(),
                                                                          Resolver.Resolve<ISizerDesktopGlobalization>(),
                                                                          Resolver.Resolve<ISizerLogging>(), enableArticleTextLogging, cultureInfo);
        }

        /// <summary>
        /// The group is resolved only to check that it exists; its value is not used further. The
        /// line module helper receives the project and the article instead of an axis. The same
        /// check throws when the device has no group.
        /// </summary>
        private string GetArticleTextForLineModule(IReadOnlyArticle article, CultureInfo cultureInfo)
        {
            IReadOnlyGroup group = article.GetDevice().GetGroup();
            if (group == null)
            {
                throw new InvalidOperationException("Could not find group in which device should be");
            }

            ArticleType articleType = article.GetArticleType();
            return LineModuleOrderListHelper.GetArticleDescription4LineModule(articleType, Project, article,
                                                                              article.Mlfb,
                                                                              Resolver!.Resolve<IServiceBase<GetConfigurationInput, GetConfigurationResult>>(),
                                                                              Resolver.Resolve<IDBAdapterForLineModules>(),
                                                                              Resolver.Resolve<ILineModuleConfigInputBuilderFactory>(), Resolver.Resolve<ISizerDesktopGlobalization>(), cultureInfo);
        }

        /// <summary>
        /// Same lookup and output format as the Csm24VConsumerGroup case: translated series and
        /// description joined by a comma and a space, or the translated not-available key.
        /// </summary>
        private string GetArticleTextForDcLinkAccessories(IReadOnlyArticle article)
        {
            IDBAdapterForDcLink? dbAdapter = Resolver!.Resolve<IDBAdapterForDcLink>();
            ISizerGlobalization globalization = Resolver.Resolve<ISizerDesktopGlobalization>();

            DcLinkAccessoryData? dcLinkAccessoryData = dbAdapter.GetDcLinkAccessoryData(ArticleWithQuantity.RemoveHyphens(article.Mlfb));
            return dcLinkAccessoryData != null ? globalization.GetTranslatedText(dcLinkAccessoryData.SeriesName, true) + ", " +
                                                 globalization.GetTranslatedText(dcLinkAccessoryData.Description, true) : globalization.GetTranslatedText("ID_Product_Not_Available", true);
        }

        /// <summary>
        /// A missing capacitor record gives the translated not-available key. A null translation of
        /// the product description becomes an empty string.
        /// </summary>
        private string GetArticleTextForCapacitorModule(IReadOnlyArticle article)
        {
            IDBAdapterForDcLink? dbAdapter = Resolver!.Resolve<IDBAdapterForDcLink>();
            ISizerGlobalization globalization = Resolver.Resolve<ISizerDesktopGlobalization>();

            CapacitorModuleData? capacitorModuleData = dbAdapter.GetCapacitorModule(ArticleWithQuantity.RemoveHyphens(article.Mlfb));

            return capacitorModuleData == null ? globalization.GetTranslatedText("ID_Product_Not_Available", true)! : globalization.GetTranslatedText(capacitorModuleData.ProductDescription, true) ?? "";
        }

        /// <summary>
        /// Like the frequency converter path, but the motor module helper also receives the motor
        /// module database adapter.
        /// </summary>
        private string GetArticleTextForMotorModule(IReadOnlyArticle article, CultureInfo cultureInfo)
        {
            IReadOnlyGroup group = GetGroupOfArticle(article);
            IReadOnlyAxis? axis = GetAxisFromGroup(group);
            bool enableArticleTextLogging = FeatureService!.GetMode(Features.EnableArticleTextLogging.Instance) ==
                                         Features.EnableArticleTextLogging.EnabledMode;
            ArticleType articleType = article.GetArticleType();
            return MotorModuleOrderListHelper.GetArticleDescription4MotorModule(axis, articleType, article.Mlfb,
                                                                                Resolver!.Resolve<IServiceBase<GetConfigurationInput, GetConfigurationResult>>(),
                                                                                Resolver.Resolve<IDBAdapterForMotorModules>(),
                                                                                Resolver.Resolve<IConfigInputBuilderFactory>(),
                                                                                Resolver.Resolve<ISizerDesktopGlobalization>(),
                                                                                Resolver.Resolve<ISizerLogging>(), enableArticleTextLogging, cultureInfo);
        }

        /// <summary>
        /// After the DriveCliq check, an article inside a TerminalModule container is described
        /// from the container, not from the article. Every other article goes to the control unit
        /// helper with the project, article, order number, configuration services and control
        /// electronics database.
        /// </summary>
        private string GetArticleTextForControlUnit(IReadOnlyArticle article, CultureInfo cultureInfo)
        {
            if (TryHandleDriveCliqArticleText(article, out string articleText))
            {
                return articleText;
            }
            
            IReadOnlyArticleContainer? parentContainer = article.GetParentContainer();
            if (parentContainer != null && parentContainer.ContainerType == "TerminalModule")
            {
                return ControlUnitOrderListHelper.GetArticleDescriptionForTerminalModule(parentContainer,
                                                                                         Resolver!.Resolve<IDBAdapterForControlElectronics>(),
                                                                                         Resolver.Resolve<ISizerDesktopGlobalization>());
            }

            ArticleType articleType = article.GetArticleType();
            return ControlUnitOrderListHelper.GetArticleDescriptionForControlUnit(articleType, Project, article,
                                                                                  article.Mlfb,
                                                                                  Resolver!.Resolve<IServiceBase<GetConfigurationInput, GetConfigurationResult>>(),
                                                                                  Resolver.Resolve<ISizerDesktopGlobalization>(),
                                                                                  Resolver.Resolve<IControlUnitConfigFactory>(),
                                                                                  Resolver.Resolve<IControlUnitConfigInputBuilderFactory>(),
                                                                                  Resolver.Resolve<IDBAdapterForControlElectronics>());
        }
        
        /// <summary>
        /// Articles in Aim24V or Vsm24V containers are described as line modules, which requires
        /// the article's device to have a group. Every other container type is treated as a DC link
        /// accessory. A missing parent container throws here.
        /// </summary>
        private string GetArticleTextForDcLink24V(IReadOnlyArticle article, ISizerGlobalization globalization)
        {
            var parentContainerType = article.GetParentContainer().ContainerType;
            if (parentContainerType == "Aim24V" ||
                parentContainerType == "Vsm24V")
            {
                return GetArticleTextForLineModule(article, globalization.GetCurrentCulture());
            }
            else
            {
                IDBAdapterForDcLink? dbAdapter = Resolver!.Resolve<IDBAdapterForDcLink>();
                
                DcLinkAccessoryData? dcLinkAccessoryData = dbAdapter.GetDcLinkAccessoryData(ArticleWithQuantity.RemoveHyphens(article.Mlfb));
                return dcLinkAccessoryData == null ? globalization.GetTranslatedText("ID_Product_Not_Available", true)! : (globalization.GetTranslatedText(dcLinkAccessoryData.SeriesName, true) + ", " +
                                                     globalization.GetTranslatedText(dcLinkAccessoryData.Description, true));
            }
        }

        /// <summary>
        /// The primary product is the braking module itself, described from the frequency converter
        /// database by order number. Other articles are described as braking resistors.
        /// </summary>
        private string GetArticleTextForBrakingModule(IReadOnlyArticle article, IReadOnlyArticleContainer parentArticleContainer,
            System.Globalization.CultureInfo culture)
        {
            if (ArticleType.PrimaryProduct == article.GetArticleType())
            {
                return BrakingModuleOrderListHelper.GetOrderListDescriptionForBrakingModule(article.Mlfb, Resolver!.
                    Resolve<IDBAdapterForFreqConv>(), Resolver.Resolve<ISizerDesktopGlobalization>(), culture);
            }
            
            // The DC link is looked up by the container's group id, and its braking module is
            // matched by the container's id. If either lookup finds nothing, brakingModule is null
            // and is passed on as null.
            IReadOnlyDCLink? dcLinkById = Project!.GetDCLinkById(parentArticleContainer.GetGroup().Id);
            IBrakingModule? brakingModule = dcLinkById?.GetBrakingModules()?.FirstOrDefault(x => x.Id == parentArticleContainer.Id);
          
            return BrakingModuleOrderListHelper.GetOrderListDescriptionForBrakingResistor(article.Mlfb,brakingModule,
                Resolver!.Resolve<IConfigurator>(), Resolver.Resolve<IDBAdapterForFreqConv>(), culture);
        }

        /// <summary>
        /// Returns true and fills articleText when the article belongs to the DriveCliq family.
        /// That holds when the article itself is DQ relevant or sits in a
        /// DriveCliqAdditionalArticles container; articles in a DriveCliqHub container get the hub
        /// text instead. An article without a parent container returns false before any check, even
        /// if it would be DQ relevant. On false, articleText is left empty.
        /// </summary>
        private bool TryHandleDriveCliqArticleText(IReadOnlyArticle article, out string articleText)
        {
            articleText = string.Empty;
            IReadOnlyArticleContainer? parentArticleContainer = article.GetParentContainer();
            if (parentArticleContainer == null)
            {
                return false;
            }

            if (DQArticleHelper.IsDQRelevant(article) || parentArticleContainer.ContainerType == "DriveCliqAdditionalArticles")
            {
                articleText = DriveCliqOrderListHelper.GetArticleDescriptionForDqAdditionalArticle(article,
                    Resolver!.Resolve<IDBAdapterForDriveCliq>(), Resolver.Resolve<ISizerDesktopGlobalization>());
                return true;
            }

            if(parentArticleContainer.ContainerType == "DriveCliqHub")
            {
                articleText = DriveCliqOrderListHelper.GetArticleDescriptionForDriveCliqHub(article, Resolver!.Resolve<IDBAdapterForControlElectronics>(), Resolver!.Resolve<ISizerDesktopGlobalization>());
                return true;
            }

            return false;
        }

        /// <summary>
        /// No network information is reported for any article, so an empty sequence is yielded.
        /// </summary>
        public override IEnumerable<NetworkInfo> GetNetworkInfos(IReadOnlyArticle article)
        {
            yield break;
        }

        /// <summary>
        /// No network interface definitions are offered, so the sequence is always empty.
        /// </summary>
        public override IEnumerable<NetworkInterfaceDefinition> GetNetworkInterfaceDefinitions()
        {
            yield break;
        }

        /// <summary>
        /// Without the row's articles no graphic is produced.
        /// </summary>
        public override object? GetArticleGraphic(string mlfb, CultureInfo culture)
        {
            return null;
        }

        /// <summary>
        /// Computes a translated-picture key for the row and resolves it to a bitmap through the
        /// globalization service. The key starts as ID_NoMotorAvailable and is replaced case by
        /// case.
        /// </summary>
        public override object? GetArticleGraphic(string mlfb, CultureInfo culture, IEnumerable<IReadOnlyArticle> articles)
        {
            // IMPORTANT: This method is called for every row in the order list, so avoid expensive code in this method!
            BitmapSource? graphic = null;

            try
            {
                if (Resolver != null && articles != null)
                {
                    IReadOnlyArticle? article = articles.FirstOrDefault();
                    string articleImageId = string.Empty;
                    if (article == null)
                    {
                        // Without an article object, the order number is read as an additional
                        // product with optional short options. An empty image id ends the method
                        // with null, before any picture lookup.
                        articleImageId = GetArticleImageIdForAdditionalProduct(mlfb);
                        if (string.IsNullOrEmpty(articleImageId))
                        {
                            return null;
                        }
                    }

                    string articleTextKey = "ID_NoMotorAvailable";
                    bool cameFromAlienResource = false;
                    // An alien motor's additional products are kept out of the additional-product
                    // image path, so they fall through to the device branch and get
                    // ID_MotorGeneral.
                    IReadOnlyDevice? device = article?.GetDevice();
                    if (device != null && device.DeviceType.DeviceTypeId == Guids4Plugin.AlienMotorDeviceTypeId.ToString())
                    {
                        cameFromAlienResource = true;
                    }

                    // In the no-article case the image id found above is used directly as the
                    // picture key.
                    if (article == null)
                    {
                        articleTextKey = articleImageId;
                    }
                    else if (article.GetArticleType() == ArticleType.AdditionalProduct && !cameFromAlienResource)
                    {
                        articleTextKey = GetArticleImageIdForAdditionalProduct(article);
                    }
                    else
                    {
                        // An article with a device picks its key by device type. Types without a
                        // branch here, such as DC link 24V, keep the default key.
                        IReadOnlyDevice? parentDevice = article.GetDevice();
                        if (parentDevice != null)
                        {
                            if (parentDevice.DeviceType.DeviceTypeId == Guids4Plugin.RotaryMotorDeviceTypeId.ToString())
                            {
                                articleTextKey = GetArticleImageIdForMotor(article);
                            }
                            else if (parentDevice.DeviceType.DeviceTypeId == Guids4Plugin.AlienMotorDeviceTypeId.ToString())
                            {
                                articleTextKey = "ID_MotorGeneral";
                            }
                            else if (parentDevice.DeviceType.DeviceTypeId == Guids4Plugin.FrequencyConverterDeviceTypeId.ToString())
                            {
                                articleTextKey = GetArticleImageIdForFreqConv(article);
                            }
                            else if (parentDevice.DeviceType.DeviceTypeId == Guids4Plugin.MotorModuleDeviceTypeId.ToString())
                            {
                                articleTextKey = GetArticleImageIdForMotorModule(article);
                            }
                            else if (parentDevice.DeviceType.DeviceTypeId == Guids4Plugin.LineModuleDeviceTypeId.ToString())
                            {
                                articleTextKey = GetArticleImageIdForLineModule(article);
                            }
                            else if (parentDevice.DeviceType.DeviceTypeId == Guids4Plugin.DriveSystemDeviceTypeId.ToString())
                            {
                                articleTextKey = GetArticleImageIdForDriveSystem(article);
                            }
                            else if (parentDevice.DeviceType.DeviceTypeId == Guids4Plugin.ControlUnitDeviceTypeId.ToString())
                            {
                                articleTextKey = GetArticleImageIdForControlUnit(article);
                            }
                            else if (parentDevice.IsCsm())
                            {
                                articleTextKey = GetArticleImageIdForControlSupplyModule(article);
                            }
                        }
                        else
                        {
                            // Braking module articles use the additional-product image.
                            // DcLinkArrangement and DCLinkBridgesPack articles use the image of
                            // their own order number. Any other container, including cable
                            // connections, keeps the default key.
                            IReadOnlyArticleContainer? parentArticleContainer = article.GetParentContainer();
                            if (parentArticleContainer != null)
                            {
                                if (parentArticleContainer.ContainerType == "BrakingModule")
                                {
                                    // braking resistor and additional articles are additional products
                                    articleTextKey = GetArticleImageIdForAdditionalProduct(article);
                                }

                                if (parentArticleContainer.ContainerType == "DcLinkArrangement"
                                    || parentArticleContainer.ContainerType == "DCLinkBridgesPack")
                                {
                                    articleTextKey = GetArticleImageForDcLinkAccessories(article);
                                }
                            }
                        }
                    }
                    // GetTranslatedPicture turns the key into the bitmap. If the globalization
                    // service resolves to null, graphic stays null.
                    graphic = Resolver?.Resolve<ISizerDesktopGlobalization>()?.GetTranslatedPicture(articleTextKey);
                }
            }
            catch (Exception)
            {
            }
            return graphic;
        }
        
        /// <summary>
        /// Retrieves Graphic information for additional product, this is used to retrieve the graphic information
        /// at order list printing.
        /// </summary>
        /// <param name="article">The article.</param>
        /// <returns>Image ID corresponding to the additional product.</returns>
        private string GetArticleImageIdForAdditionalProduct(IReadOnlyArticle article)
        {
            return GetArticleImageIdForAdditionalProduct(article.Mlfb);
        }

        /// <summary>
        /// Removes hyphens, then splits the order number into its base number and short options,
        /// discarding the third part. The image provider then receives that combination.
        /// </summary>
        private string GetArticleImageIdForAdditionalProduct(string mlfb)
        {
            (string mlfb, string shortOptions, string _) orderNumberAndOptions = ArticleWithQuantity.SplitOrderNumberAndShortOptions(ArticleWithQuantity.RemoveHyphens(mlfb));
            string orderNumber = orderNumberAndOptions.mlfb;
            string shortOptions = orderNumberAndOptions.shortOptions;

            return ArticleImageProvider.GetArticleImageIdForAdditionalProduct(orderNumber, shortOptions, Resolver!.Resolve<ISS_GetImageId>());
        }

        /// <summary>
        /// Gets the article image ID for frequency converter.
        /// </summary>
        /// <param name="article">The article.</param>
        /// <returns>Freqconv image corresponding to the selected frequency converter.</returns>
        private string GetArticleImageIdForFreqConv(IReadOnlyArticle article)
        {
            // The image comes from the frequency converter product of the article's axis, not from
            // the article's own order number.
            IReadOnlyGroup group = GetGroupOfArticle(article);
            IReadOnlyAxis? axis = GetAxisFromGroup(group);
            return ArticleImageProvider.GetArticleImageIdForFrequencyConverter(axis.GetProduct(ProductType.FrequencyConverter),
                           Resolver!.Resolve<ISS_GetImageId>());
        }

        /// <summary>
        /// Gets the article image ID for motor module.
        /// </summary>
        /// <param name="article">The article.</param>
        /// <returns>Image id of specific motor module.</returns>
        private string GetArticleImageIdForMotorModule(IReadOnlyArticle article)
        {
            // The motor module image likewise comes from the axis product rather than the
            // article's order number.
            IReadOnlyGroup group = GetGroupOfArticle(article);
            IReadOnlyAxis? axis = GetAxisFromGroup(group);
            return ArticleImageProvider.GetArticleImageIdForMotorModule(axis.GetProduct(ProductType.MotorModule),
                           Resolver!.Resolve<ISS_GetImageId>(), false);
        }

        /// <summary>
        /// Gets the article image ID for line module.
        /// </summary>
        /// <param name="article">The article.</param>
        /// <returns>Image id for specific line module.</returns>
        private string GetArticleImageIdForLineModule(IReadOnlyArticle article)
        {
            // The line module product is taken from the DC link whose id equals the group id, and
            // it is selected by the article's device id. A missing group or DC link throws, and
            // the caller returns no graphic.
            IReadOnlyGroup group = article.GetDevice().GetGroup();
            if (group == null)
            {
                throw new InvalidOperationException("Could not find group in which device should be");
            }
            IDCLink? dcLink = Project!.GetDCLinkById(group.Id);
            if (dcLink == null)
            {
                throw new InvalidOperationException("Could not find DC link in project");
            }
            return ArticleImageProvider.GetArticleImageIdForLineModule(dcLink.GetProduct(ProductType.LineModule, article.GetDevice().Id),
                           Resolver!.Resolve<ISS_GetImageId>(), false);
        }

        private string GetArticleImageForDcLinkAccessories(IReadOnlyArticle article)
        {
            // Uses the hyphen-free order number with empty short options.
            var imageId = ArticleImageProvider.GetArticleImageId(ArticleWithQuantity.RemoveHyphens(article.Mlfb), string.Empty, Resolver!.Resolve<ISS_GetImageId>());
            return imageId;
        }

        /// <summary>
        /// Gets the article image ID for motor.
        /// </summary>
        /// <param name="article">The article.</param>
        /// <returns>Needed information for print motor image.</returns>
        private string GetArticleImageIdForMotor(IReadOnlyArticle article)
        {
            // The motor product of the axis is passed together with the parent container's type. A
            // missing container throws.
            IReadOnlyGroup group = GetGroupOfArticle(article);
            IReadOnlyAxis? axis = GetAxisFromGroup(group);
            var parentContainer = article.GetParentContainer();
            if (parentContainer == null)
            {
                throw new InvalidOperationException("Could not find articleContainer container in which article should be");
            }

            return ArticleImageProvider.GetArticleImageId(axis.GetProduct(ProductType.Motor),
                Resolver!.Resolve<ISS_GetImageId>(), parentContainer.ContainerType);
        }

        /// <summary>
        /// Gets the article image ID for drive system.
        /// </summary>
        /// <param name="article">The article.</param>
        /// <returns>Needed information for print drive system image.</returns>
        // ReSharper disable once IdentifierTypo
        private string GetArticleImageIdForDriveSystem(IReadOnlyArticle article)
        {
            // Like the motor image, this uses the axis's motor product for every drive system
            // article, inverter articles included, together with the container type.
            IReadOnlyGroup group = GetGroupOfArticle(article);
            IReadOnlyAxis? axis = GetAxisFromGroup(group);
            var container = article.GetParentContainer();
            if (container == null)
            {
                throw new InvalidOperationException("Could not find articleContainer container in which article should be");
            }
            return ArticleImageProvider.GetArticleImageId(axis.GetProduct(ProductType.Motor), Resolver!.Resolve<ISS_GetImageId>(), container.ContainerType);
        }

        /// <summary>
        /// Gets the article image ID for control unit.
        /// </summary>
        /// <param name="article">The article.</param>
        /// <returns>Needed information for print control unit image.</returns>
        private string GetArticleImageIdForControlUnit(IReadOnlyArticle article)
        {
            // The control unit is found in the project's control electronics by the article's
            // device id, and its product selects the image.
            var deviceId = article.GetDevice().Id;
            var product = Project!.ControlElectronics.GetControlUnit(deviceId).GetProduct();
            return ArticleImageProvider.GetArticleImageId(product,
                                                          Resolver!.Resolve<ISS_GetImageId>());
        }
        /// <summary>
        /// Gets the article image ID for control supply module.
        /// </summary>
        /// <param name="article">The article.</param>
        /// <returns>Needed information for print CSM graphics.</returns>
        private string GetArticleImageIdForControlSupplyModule(IReadOnlyArticle article)
        {
            // Same lookup as for DC link accessories: hyphen-free order number and empty short
            // options.
            return ArticleImageProvider.GetArticleImageId(ArticleWithQuantity.RemoveHyphens(article.Mlfb), string.Empty, Resolver!.Resolve<ISS_GetImageId>());
        }

        public override object? GetArticleThumbnailGraphic(string mlfb, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        /// <summary>
        /// Thumbnails reuse the full graphic path, so they share its keys, its defaults and its
        /// caught exceptions.
        /// </summary>
        public override object? GetArticleThumbnailGraphic(string mlfb, System.Globalization.CultureInfo culture, IEnumerable<IReadOnlyArticle> articles)
        {
            // so far there is no difference between thumbnails and real pictures
            return GetArticleGraphic(mlfb, culture, articles);
        }
        
        /// <summary>
        /// Without the row's articles no maker info is produced.
        /// </summary>
        public override MakerInfo? GetMakerInfo(string mlfb)
        {
            return null;
        }

        /// <summary>
        /// Only articles of rotary motor, drive system, alien motor and frequency converter devices
        /// get maker info. Any other device, an article with no device, an empty sequence or an
        /// exception gives null.
        /// </summary>
        public override MakerInfo? GetMakerInfo(string mlfb, IEnumerable<IReadOnlyArticle> articles)
        {
            // IMPORTANT: This method is called for every row in the order list, so avoid expensive code in this method.
            MakerInfo? info = null;
            try
            {
                if (Resolver != null && articles != null)
                {
                    IReadOnlyArticle? article = articles.FirstOrDefault();
                    if (article != null)
                    {
                        bool showMakerInformations = false;
                        IReadOnlyDevice? parentDevice = article.GetDevice();
                        if (parentDevice != null)
                        {
                            if (parentDevice.DeviceType.DeviceTypeId == Guids4Plugin.RotaryMotorDeviceTypeId.ToString())
                            {
                                showMakerInformations = true;
                            }
                            else if (parentDevice.DeviceType.DeviceTypeId == Guids4Plugin.DriveSystemDeviceTypeId.ToString())
                            {
                                showMakerInformations = true;
                            }
                            else if (parentDevice.DeviceType.DeviceTypeId == Guids4Plugin.AlienMotorDeviceTypeId.ToString())
                            {
                                showMakerInformations = true;
                            }
                            else if (parentDevice.DeviceType.DeviceTypeId == Guids4Plugin.FrequencyConverterDeviceTypeId.ToString())
                            {
                                showMakerInformations = true;
                            }
                        }

                        if (showMakerInformations)
                        {
                            string? manufacturerName = SerializationHelperCommons.RestoreString(article, "ManufacturerName");
                            // A stored ManufacturerName becomes a MakerInfo with an empty second
                            // field. A missing or empty name gives the predefined default
                            // MakerInfo constant.
                            info = string.IsNullOrEmpty(manufacturerName) ? MakerInfo.Siemens : new MakerInfo(manufacturerName, "");
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return info;
        }
    }
}
