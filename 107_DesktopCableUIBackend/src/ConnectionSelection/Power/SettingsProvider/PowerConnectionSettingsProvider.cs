/*
 * Holds the editable state of the power-connection dialog. This includes the ambient temperature,
 * segmentation type, mounting components, connector type, five minimum cable lengths, article
 * lists, variant infos and hint messages. SetInitialPowerConnectionSettings loads state from a
 * PowerConnectionSelection, and GetActualPowerConnectionSelection builds a new one from the
 * current state. Pre-selection articles, variant infos, the connector flag and hint messages take
 * no part in that round trip. HandleUserInput raises UserChangedInput, which is how callers such
 * as the article controllers announce a change after editing the lists.
 */
using GuardClauses = Shared.Common.DomainModel.Commons.GuardClauses;
using System;
using System.Collections.Generic;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power.SettingsProvider;
using Desktop.Cable.UI.Common.ConnectionSelection.Common;
using Desktop.Cable.UI.Common.ConnectionSelection.Power;
using Shared.Cable.ApplicationServices.Common;
using Shared.Cable.DomainModel;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.NumericValue;

namespace Desktop.Cable.UI.Backend.ConnectionSelection.Power.SettingsProvider
{
    public class PowerConnectionSettingsProvider : IPowerConnectionSettingsProvider
    {
        /// <summary>
        /// The default of 30 holds only until SetInitialPowerConnectionSettings copies the
        /// temperature from a selection.
        /// </summary>
        public int AmbientTemperature { get; private set; } = 30;

        public CableSegmentationType CableSegmentationType { get; private set; }

        public bool AddMountingComponents { get; private set; } = false;

        public S120MoMoPowerConnectorType PowerConnectorType { get; private set; } =
            S120MoMoPowerConnectorType.Default;

        /// <summary>
        /// Each of the five minimum lengths starts as an identical value of 5 in the length unit
        /// group, with the shared fixed decimal places for minimum lengths. Every property gets its
        /// own instance.
        /// </summary>
        public NumericInputValue BasicCableMinimumLength { get; private set; } = new NumericInputValue(
            new Siemens.Sizer.Significance.SZDouble(5),
            Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Length, false, Shared.Common.Infrastructure.Commons.NumberType.Double, null,
            Shared.Cable.DomainModel.ConnectionSelection.LengthCheckDetails.FixDecimalPlacesForMinLength);

        public NumericInputValue ExtensionCableOneMinimumLength { get; private set; } = new NumericInputValue(
            new Siemens.Sizer.Significance.SZDouble(5),
            Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Length, false, Shared.Common.Infrastructure.Commons.NumberType.Double, null,
            Shared.Cable.DomainModel.ConnectionSelection.LengthCheckDetails.FixDecimalPlacesForMinLength);

        public NumericInputValue ExtensionCableTwoMinimumLength { get; private set; } = new NumericInputValue(
            new Siemens.Sizer.Significance.SZDouble(5),
            Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Length, false, Shared.Common.Infrastructure.Commons.NumberType.Double, null,
            Shared.Cable.DomainModel.ConnectionSelection.LengthCheckDetails.FixDecimalPlacesForMinLength);

        public NumericInputValue ExtensionCableThreeMinimumLength { get; private set; } = new NumericInputValue(
            new Siemens.Sizer.Significance.SZDouble(5),
            Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Length, false, Shared.Common.Infrastructure.Commons.NumberType.Double, null,
            Shared.Cable.DomainModel.ConnectionSelection.LengthCheckDetails.FixDecimalPlacesForMinLength);

        public NumericInputValue AdapterCableMinimumLength { get; private set; } = new NumericInputValue(
            new Siemens.Sizer.Significance.SZDouble(5),
            Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Length, false, Shared.Common.Infrastructure.Commons.NumberType.Double, null,
            Shared.Cable.DomainModel.ConnectionSelection.LengthCheckDetails.FixDecimalPlacesForMinLength);

        /// <summary>
        /// Neither loaded by SetInitialPowerConnectionSettings nor returned in
        /// GetActualPowerConnectionSelection; only SetPreSelectionArticles replaces it.
        /// </summary>
        public List<CableArticleInformation> PreSelectionArticles { get; private set; } =
            new List<CableArticleInformation>();

        public List<CableArticleInformation> CableArticles { get; private set; } = new List<CableArticleInformation>();

        /// <summary>
        /// The list is private so that changes go through GetAdditionalArticles,
        /// AddAdditionalArticle and RemoveAdditionalArticle.
        /// </summary>
        private List<CableArticleInformation> AdditionalArticles { get; set; } = new List<CableArticleInformation>();

        public IEnumerable<ConnectionVariantInfo> PowerConnectionVariantInfos { get; private set; } =
            new List<ConnectionVariantInfo>();

        public bool NeedsPowerConnector { get; private set; } = false;

        private IEnumerable<string> HintMessages { get; set; } = new List<string>();


        public void SetInitialPowerConnectionSettings(PowerConnectionSelection powerConnectionSelection)
        {
            // Only the top-level selection is checked; its PowerPreSelection and CableSelection
            // are read without checks.
            ArgumentNullException.ThrowIfNull(powerConnectionSelection);
            AmbientTemperature = powerConnectionSelection.PowerPreSelection.PowerCableAmbientTemperature;
            CableSegmentationType = powerConnectionSelection.CableSelection.CableSegmentationType;
            AddMountingComponents = powerConnectionSelection.CableSelection.AddMountingComponents;
            PowerConnectorType = powerConnectionSelection.CableSelection.PowerConnectorType;
            BasicCableMinimumLength = powerConnectionSelection.CableSelection.BasicCableMinimumLength;
            ExtensionCableOneMinimumLength = powerConnectionSelection.CableSelection.ExtensionCableOneMinimumLength;
            ExtensionCableTwoMinimumLength = powerConnectionSelection.CableSelection.ExtensionCableTwoMinimumLength;
            ExtensionCableThreeMinimumLength = powerConnectionSelection.CableSelection.ExtensionCableThreeMinimumLength;
            AdapterCableMinimumLength = powerConnectionSelection.CableSelection.AdapterCableMinimumLength;
            // The article lists are stored as returned by the selection, not copied here, and
            // later Add and Remove calls work on that list object.
            CableArticles = powerConnectionSelection.CableSelection.CableArticles;
            AdditionalArticles = powerConnectionSelection.AdditionalArticles;
            // Variant infos and hint messages are reset to empty, so none from an earlier dialog
            // state remain after loading.
            PowerConnectionVariantInfos = new List<ConnectionVariantInfo>();
            SetHintMessages(new List<string>());
        }

        /// <summary>
        /// New selection objects are built on every call, combining the current temperature, cable
        /// settings and both article lists.
        /// </summary>
        public PowerConnectionSelection GetActualPowerConnectionSelection()
        {
            return new PowerConnectionSelection(new PowerPreSelection(AmbientTemperature),
                new CableSelection(CableSegmentationType, AddMountingComponents, PowerConnectorType, CableArticles,
                    BasicCableMinimumLength, ExtensionCableOneMinimumLength, ExtensionCableTwoMinimumLength,
                    ExtensionCableThreeMinimumLength, AdapterCableMinimumLength), AdditionalArticles);
        }

        public PowerPreSelection GetPowerPreSelection()
        {
            return new PowerPreSelection(AmbientTemperature);
        }

        public void SetAmbientTemperature(int ambientTemperature)
        {
            AmbientTemperature = ambientTemperature;
        }

        public CableSegmentationType GetCableSegmentationType()
        {
            return CableSegmentationType;
        }

        /// <summary>
        /// A segmentation type that cannot have mounting components forces AddMountingComponents to
        /// false. Example: with mounting set to true, switching to such a type sets it to false,
        /// and switching back leaves it false until set again.
        /// </summary>
        public void SetCableSegmentationType(CableSegmentationType value)
        {
            CableSegmentationType = value;
            if (!CableSegmentationType.CanHaveMountingComponents())
            {
                SetAddMountingComponents(false);
            }
        }

        public bool GetAddMountingComponents()
        {
            return AddMountingComponents;
        }

        /// <summary>
        /// No segmentation check happens here, so the mounting rule above is applied only when the
        /// segmentation type changes.
        /// </summary>
        public void SetAddMountingComponents(bool value)
        {
            AddMountingComponents = value;
        }

        public S120MoMoPowerConnectorType GetPowerConnector()
        {
            return PowerConnectorType;
        }

        public void SetPowerConnector(
            S120MoMoPowerConnectorType value)
        {
            PowerConnectorType = value;
        }

        public NumericInputValue GetBasicCableMinLength()
        {
            return BasicCableMinimumLength;
        }

        public void SetBasicCableMinLength(NumericInputValue value)
        {
            BasicCableMinimumLength = value;
        }

        public NumericInputValue GetAdapterCableMinLength()
        {
            return AdapterCableMinimumLength;
        }

        public void SetAdapterCableMinLength(NumericInputValue value)
        {
            AdapterCableMinimumLength = value;
        }

        public NumericInputValue GetFirstExtensionCableMinLength()
        {
            return ExtensionCableOneMinimumLength;
        }

        public void SetFirstExtensionCableMinLength(NumericInputValue value)
        {
            ExtensionCableOneMinimumLength = value;
        }

        public NumericInputValue GetSecondExtensionCableMinLength()
        {
            return ExtensionCableTwoMinimumLength;
        }

        public void SetSecondExtensionCableMinLength(NumericInputValue value)
        {
            ExtensionCableTwoMinimumLength = value;
        }

        public NumericInputValue GetThirdExtensionCableMinLength()
        {
            return ExtensionCableThreeMinimumLength;
        }

        public void SetThirdExtensionCableMinLength(NumericInputValue value)
        {
            ExtensionCableThreeMinimumLength = value;
        }

        /// <summary>
        /// The check guards against the list being set to null by
        /// SetInitialPowerConnectionSettings; the live list itself is returned.
        /// </summary>
        public List<CableArticleInformation> GetAdditionalArticles()
        {
            Shared.Common.DomainModel.Commons.GuardClauses.Precondition.IsNotNull(AdditionalArticles,
                nameof(AdditionalArticles));
            return AdditionalArticles;
        }

        /// <summary>
        /// User-entered articles are tagged AdditionalArticle and get a length of -1, which marks
        /// them as carrying no cable length; the description fills both text fields. Duplicates are
        /// not rejected, so the same order number can be added twice.
        /// </summary>
        public void AddAdditionalArticle(string orderNumber, string description)
        {
            AdditionalArticles.Add(new CableArticleInformation(Shared.Common.DomainModel.Commons.Enums.ArticleAtConnectionType.AdditionalArticle, orderNumber,
                string.Empty, false, false, new Siemens.Sizer.Significance.SZDouble(-1), description, string.Empty, string.Empty,
                description));
        }

        /// <summary>
        /// List.Remove drops only the first element equal to the argument and does nothing if none
        /// matches. Of two identical additional articles, one call removes one.
        /// </summary>
        public void RemoveAdditionalArticle(CableArticleInformation connectionArticle)
        {
            AdditionalArticles.Remove(connectionArticle);
        }

        public List<CableArticleInformation> GetPreSelectionArticles()
        {
            Shared.Common.DomainModel.Commons.GuardClauses.Precondition.IsNotNull(PreSelectionArticles,
                nameof(PreSelectionArticles));
            return PreSelectionArticles;
        }

        public void SetPreSelectionArticles(
            List<CableArticleInformation> cableArticles)
        {
            Shared.Common.DomainModel.Commons.GuardClauses.Precondition.IsNotNull(PreSelectionArticles,
                nameof(PreSelectionArticles));
            PreSelectionArticles = cableArticles;
        }

        public List<CableArticleInformation> GetCableArticles()
        {
            Shared.Common.DomainModel.Commons.GuardClauses.Precondition.IsNotNull(CableArticles,
                nameof(CableArticles));
            return CableArticles;
        }

        /// <summary>
        /// A null list is rejected before the reference is replaced.
        /// </summary>
        public void SetCableArticles(
            List<CableArticleInformation> cableArticles)
        {
            Shared.Common.DomainModel.Commons.GuardClauses.Precondition.IsNotNull(cableArticles,
                nameof(cableArticles));
            CableArticles = cableArticles;
        }

        /// <summary>
        /// The variant infos and the connector flag are set together so the flag always belongs to
        /// the variant list it came with.
        /// </summary>
        public void SetPowerConnectionVariantInfos(IEnumerable<ConnectionVariantInfo> powerConnectionVariantInfos,
            bool needsPowerConnector)
        {
            PowerConnectionVariantInfos = powerConnectionVariantInfos;
            NeedsPowerConnector = needsPowerConnector;
        }

        public IEnumerable<ConnectionVariantInfo> GetPowerConnectionVariantInfos()
        {
            return PowerConnectionVariantInfos;
        }

        public bool GetNeedsPowerConnector()
        {
            return NeedsPowerConnector;
        }

        public IEnumerable<string> GetHintMessages()
        {
            return HintMessages;
        }

        /// <summary>
        /// The given sequence is stored as is and returned unchanged by GetHintMessages.
        /// </summary>
        public void SetHintMessages(IEnumerable<string> hintMessages)
        {
            HintMessages = hintMessages;
        }

        private bool DialogUpdateIsRunning { get; set; } = false;
        public event EventHandler UserChangedInput;

        /// <summary>
        /// The event is raised synchronously with this provider as sender, so handlers run while
        /// DialogUpdateIsRunning is true. With no subscribers, only the flag toggles.
        /// </summary>
        public void HandleUserInput()
        {
            DialogUpdateIsRunning = true;
            UserChangedInput?.Invoke(this, EventArgs.Empty);
            DialogUpdateIsRunning = false;
        }
    }
}
