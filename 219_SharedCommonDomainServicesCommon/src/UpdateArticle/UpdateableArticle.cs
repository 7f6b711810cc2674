/*
 * Queries a configurator for a device's configuration input and builds an UpdatedDeviceArticles
 * record that pairs the input's old order numbers with the ones the configurator returns.
 * UpdateArticle stores the cancellation token and calls QueryConfigurator. QueryConfigurator uses
 * OrderNumberOperations.Merge to compare the base-type order number with the primary order number,
 * then sets the shared Configuration property through StartConfiguration. CollectResult then reads
 * Configuration to build the result or to turn an error state into messages. Equality, hashing and
 * cloning are based on ConfigInput and DeviceId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Common.DomainServices.Commons.UpdateArticle
{
    public class UpdateableArticle : IEquatable<UpdateableArticle>, IUpdateableArticle, ICloneable<IUpdateableArticle>, IEquatable<IUpdateableArticle>, ICloneable<UpdateableArticle>
    {
        public ConfigInput ConfigInput { get; }
        public string AxisName { get; }
        public string DeviceId { get; }

        /// <summary>
        /// UpdateArticle sets this before any configurator call, so the protected virtual calls can
        /// pass it on without taking a token parameter.
        /// </summary>
        protected CancellationToken CancellationToken { get; set; }
        protected IConfigurator Configurator { get; }
        /// <summary>
        /// Stays null until QueryConfigurator runs. CollectArticleViaKeepConfig and NewOrderNumber
        /// dereference it, so they rely on UpdateArticle having queried the configurator first.
        /// </summary>
        protected IConfiguration Configuration { get; private set; }

        public UpdateableArticle(ConfigInput configInput, string deviceId, IConfigurator configurator, string axisName)
        {
            ConfigInput = configInput;
            DeviceId = deviceId;
            Configurator = configurator;
            AxisName = axisName;
        }

        public (UpdatedDeviceArticles UpdatedDeviceArticles, List<string> ErrorList) UpdateArticle(CancellationToken cancellationToken)
        {
            CancellationToken = cancellationToken;

            // A null input gives null articles and an empty error list, and the configurator is
            // never called.
            if (ConfigInput is null)
            {
                return (null, new List<string>());
            }

            ConfiguratorResultToUse whichConfiguratorResultToUse = QueryConfigurator();
            (UpdatedDeviceArticles updatedDeviceArticles, List<string> errors) collectArticlesResult = CollectResult(whichConfiguratorResultToUse);

            UpdatedDeviceArticles updatedDeviceArticles = collectArticlesResult.updatedDeviceArticles;
            List<string> errorList = collectArticlesResult.errors;

            return (updatedDeviceArticles, errorList);
        }

        /// <summary>
        /// Gives at most one entry. When the state is Error it holds the configuration's message,
        /// or a placeholder if that message is null, empty or whitespace; in every other state the
        /// list is empty. The configuration passed in must not be null.
        /// </summary>
        protected static List<string> GetErrorList(IConfiguration configuration)
        {
            var errorList = new List<string>();

            if (configuration.ResultStatus.State == ResultState.Error)
            {
                string message = configuration.ResultStatus.Message;

                if (string.IsNullOrWhiteSpace(message))
                {
                    errorList.Add("<Unknown error>");
                }
                else
                {
                    errorList.Add(message);
                }
            }

            return errorList;
        }

        protected virtual (UpdatedDeviceArticles UpdatedDeviceArticles, List<string> ErrorList) CollectArticleViaKeepConfig()
        {
            // An error state returns null articles along with the messages, so no order numbers
            // are read from a failed configuration.
            if (Configuration.ResultStatus.State == ResultState.Error)
            {
                return (null, GetErrorList(Configuration));
            }

            (ArticleWithQuantity primaryArticle, IEnumerable<ArticleWithQuantity> secondaryArticles) newArticles = NewOrderNumber();
            (ArticleWithQuantity primaryArticle, IEnumerable<ArticleWithQuantity> secondaryArticles) oldArticles = OldOrderNumber();

            string deviceId = DeviceId;
            string axisName = AxisName;

            ArticleWithQuantity oldBaseArticle = oldArticles.primaryArticle;
            ArticleWithQuantity currentBaseArticle = newArticles.primaryArticle;
            // Stays null when the source has no secondary order numbers rather than becoming an
            // empty list. ToList also runs the lazy Select from the order-number helpers once.
            List<ArticleWithQuantity> oldArticlesList = oldArticles.secondaryArticles?.ToList();
            List<ArticleWithQuantity> newArticlesList = newArticles.secondaryArticles?.ToList();

            // The input's order numbers are the old side and the configurator's are the current
            // side; the configuration's consequence is passed through unchanged.
            var updatedArticle = new UpdatedDeviceArticles(deviceId, axisName, oldBaseArticle, currentBaseArticle, oldArticlesList, newArticlesList, Configuration.ConfigConsequence);

            return (updatedArticle, new List<string>());
        }

        /// <summary>
        /// Reports no change: the input's own articles are used as both old and current, and the
        /// consequence is null.
        /// </summary>
        protected virtual (UpdatedDeviceArticles UpdatedDeviceArticles, List<string> ErrorList) CollectArticleViaGetStatus()
        {
            (ArticleWithQuantity primaryArticle, IEnumerable<ArticleWithQuantity> secondaryArticles) oldArticles = OldOrderNumber();

            List<ArticleWithQuantity> oldArticlesList = oldArticles.secondaryArticles?.ToList();

            var updatedArticle = new UpdatedDeviceArticles(DeviceId, AxisName, oldArticles.primaryArticle, oldArticles.primaryArticle, oldArticlesList, oldArticlesList, null);

            return (updatedArticle, new List<string>());
        }

        internal bool MatchBaseTypeOrderNumberWithCurrentCompleteOrderNumber()
        {
            var baseTypeOrderNumber = new OrderNumberOperations(ConfigInput.OrderNumbers?.BaseTypeOrderNumber);
            var currentOrderNumber = new OrderNumberOperations(ConfigInput.OrderNumbers?.PrimaryOrderNumber);

            return currentOrderNumber.Merge(baseTypeOrderNumber);
        }

        /// <summary>
        /// Both branches end by calling StartConfiguration and returning KeepConfiguration. When
        /// Merge succeeds, Configuration is first cleared and GetStatus is called before the
        /// configuration is started.
        /// </summary>
        private ConfiguratorResultToUse QueryConfigurator()
        {
            if (!MatchBaseTypeOrderNumberWithCurrentCompleteOrderNumber())
            {
                CallKeepConfiguration();
                return ConfiguratorResultToUse.KeepConfiguration;
            }

            Configuration = null;
            CallGetStatusAndGetResultState();
            CallKeepConfiguration();

            return ConfiguratorResultToUse.KeepConfiguration;
        }

        protected virtual ResultState CallGetStatusAndGetResultState()
        {
            // Only the state of the status result is returned; its message is not passed on.
            return Configurator.GetStatus(ConfigInput.OrderNumbers, ConfigInput.ConfigContext, ConfigInput.CultureInfo, CancellationToken).ResultStatus.State;
        }

        protected virtual void CallKeepConfiguration()
        {
            // Overwrites Configuration with a fresh result built from the input's order numbers,
            // context and culture.
            Configuration = Configurator.StartConfiguration(ConfigInput.OrderNumbers, ConfigInput.ConfigContext, ConfigInput.CultureInfo, CancellationToken);
        }

        private (UpdatedDeviceArticles UpdatedDeviceArticles, List<string> ErrorList) CollectResult(ConfiguratorResultToUse configuratorResultToUse)
        {
            switch (configuratorResultToUse)
            {
                case ConfiguratorResultToUse.GetStaus:
                    return CollectArticleViaGetStatus();
                // The default label falls through, so any value other than GetStaus takes the
                // keep-configuration path.
                default:
                case ConfiguratorResultToUse.KeepConfiguration:
                    return CollectArticleViaKeepConfig();
            }
        }

        /// <summary>
        /// The primary number is read without null checks, so Configuration and its OrderNumbers
        /// must be non-null. The secondary selection is null-safe and lazy, and it maps each entry
        /// to an AdditionalProduct with its quantity and manufacturer.
        /// </summary>
        protected (ArticleWithQuantity primaryArticle, IEnumerable<ArticleWithQuantity> secondaryArticles) NewOrderNumber()
        {
            var primaryArticle = new ArticleWithQuantity(Configuration.OrderNumbers.PrimaryOrderNumber, ArticleType.PrimaryProduct);
            IEnumerable<ArticleWithQuantity> secondaryArticles = Configuration?.OrderNumbers?.SecondaryOrderNumbers?.Select(article => new ArticleWithQuantity(article.OrderNumber, ArticleType.AdditionalProduct, article.Quantity, article.Manufacturer));

            return (primaryArticle, secondaryArticles);
        }

        /// <summary>
        /// Mirrors NewOrderNumber but reads ConfigInput. The primary read requires
        /// ConfigInput.OrderNumbers to be non-null.
        /// </summary>
        protected (ArticleWithQuantity primaryArticle, IEnumerable<ArticleWithQuantity> secondaryArticles) OldOrderNumber()
        {
            var primaryArticle = new ArticleWithQuantity(ConfigInput.OrderNumbers.PrimaryOrderNumber, ArticleType.PrimaryProduct);
            IEnumerable<ArticleWithQuantity> secondaryArticles = ConfigInput?.OrderNumbers?.SecondaryOrderNumbers?.Select(article => new ArticleWithQuantity(article.OrderNumber, ArticleType.AdditionalProduct, article.Quantity, article.Manufacturer));

            return (primaryArticle, secondaryArticles);
        }

        /// <summary>
        /// ConfigInput is copied through its own Clone, while the configurator instance is shared.
        /// The clone starts with no Configuration and no token until its own UpdateArticle call.
        /// </summary>
        public UpdateableArticle Clone()
        {
            var updateable = new UpdateableArticle(ConfigInput?.Clone(), DeviceId?.Clone() as string, Configurator, AxisName);

            return updateable;
        }

        IUpdateableArticle ICloneable<IUpdateableArticle>.Clone()
        {
            return Clone();
        }

        public override bool Equals(object obj)
        {
            // Any object that is not an IUpdateableArticle, null included, compares unequal.
            return Equals(obj as IUpdateableArticle);
        }

        public override int GetHashCode()
        {
            // Hashes the same two members that Equals compares, so equal instances hash alike;
            // AxisName does not affect either.
            var hashCode = new HashCode();

            hashCode.Add(ConfigInput);
            hashCode.Add(DeviceId);

            return hashCode.ToHashCode();
        }

        /// <summary>
        /// Compares ConfigInput with the default comparer and DeviceId by string value. Any
        /// IUpdateableArticle with matching values counts as equal, whatever its concrete type.
        /// </summary>
        public bool Equals(IUpdateableArticle other)
        {
            if (other is null)
            {
                return false;
            }

            if (!EqualityComparer<ConfigInput>.Default.Equals(ConfigInput, other.ConfigInput))
            {
                return false;
            }

            if (DeviceId != other.DeviceId)
            {
                return false;
            }

            return true;
        }

        public bool Equals(UpdateableArticle other)
        {
            return Equals((IUpdateableArticle)other);
        }

        /// <summary>
        /// Tells CollectResult which collect method to dispatch to.
        /// </summary>
        protected enum ConfiguratorResultToUse
        {
            GetStaus,
            KeepConfiguration
        }
    }
}
