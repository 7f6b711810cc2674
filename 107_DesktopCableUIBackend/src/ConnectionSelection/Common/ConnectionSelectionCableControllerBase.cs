/*
 * Backs a cable-selection dialog for one axis, tracking which basic, extension and adapter cable
 * is chosen at each connection position and turning those choices into an order article list.
 * Persistent settings such as segmentation type, minimum lengths, power connector and
 * mounting-component flag live in CableSelectionsProvider, and the getters read them there on each
 * call. The Update* methods reconcile the selected cables against the Available* lists, using the
 * articles last saved in CableArticlesProvider to keep a previous choice where possible. The
 * public cable setters store a choice, rebuild the article list and hint messages, push them to
 * their providers, and then ask DialogUpdateProvider to refresh.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Desktop.Cable.Infrastructure.Globalization;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common.SettingsProvider;
using Desktop.Cable.UI.Common.ConnectionSelection.Common;
using Desktop.Common.UI.Backend.Helpers;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.ApplicationServices.Common;
using Shared.Cable.DomainModel;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Cable.UI.Backend.ConnectionSelection.Common
{
    public abstract class ConnectionSelectionCableControllerBase<Cable> where Cable : UiCable
    {
        /// <summary>
        /// Sets the size of SelectedExtensionCableArray; GetExtensionIndex addresses slots 0 to 2
        /// of it.
        /// </summary>
        private const int MaxExtensionCount = 4;

        /// <summary>
        /// All connection variants relevant
        /// </summary>
        protected IEnumerable<ConnectionVariantInfo> ConnectionVariants { get; set; } = new List<ConnectionVariantInfo>();
        /// <summary>
        /// Candidate cables for each connection position; the Update* methods choose the selection
        /// from these lists, and an empty list leaves the position with no cable.
        /// </summary>
        protected List<Cable> AvailableBasicCables { get; set; } = new List<Cable>();
        protected List<Cable> AvailableFirstExtensionCables { get; set; } = new List<Cable>();
        protected List<Cable> AvailableSecondExtensionCables { get; set; } = new List<Cable>();
        protected List<Cable> AvailableThirdExtensionCables { get; set; } = new List<Cable>();
        protected List<Cable> AvailableAdapterCables { get; set; } = new List<Cable>();
        /// <summary>
        /// GetCableSegmentationTypeValueList returns this same instance, so changes a caller makes
        /// to it are seen here.
        /// </summary>
        protected List<CableSegmentationType> CableSegmentationTypeValueList { get; } = new List<CableSegmentationType>();
        /// <summary>
        /// Holds the chosen first, second and third extension cables by GetExtensionIndex; a null
        /// slot means nothing is selected for that position.
        /// </summary>
        protected Cable[] SelectedExtensionCableArray { get; } = new Cable[MaxExtensionCount];
        /// <summary>
        /// Placeholder image IDs returned until UpdateDeviceImageIds overwrites them.
        /// </summary>
        protected string ImageIdMotorSite { get; set; } = "ID_UnknownDevice";
        protected string ImageIdConverterSite { get; set; } = "ID_UnknownDevice";
        /// <summary>
        /// Starts empty and is returned unchanged by GetSmxTextConverterSite.
        /// </summary>
        protected string SmxTextConverterSite { get; set; } = string.Empty;

        /// <summary>
        /// Only stores the dependencies; no arguments are checked for null here, so a null provider
        /// fails on first use.
        /// </summary>
        protected ConnectionSelectionCableControllerBase(IReadOnlyAxis axis, ISS_GetImageId getImageId,
            ICableArticlesProvider cableArticlesProvider, ICableSelectionsProvider cableSelectionsProvider, IHintMessagesProvider hintMessagesProvider, IDialogUpdateProvider dialogUpdateProvider,
            ISizerGlobalization globalization)
        {
            Axis = axis;
            GetImageId = getImageId;
            CableArticlesProvider = cableArticlesProvider;
            CableSelectionsProvider = cableSelectionsProvider;
            HintMessagesProvider = hintMessagesProvider;
            DialogUpdateProvider = dialogUpdateProvider;
            Globalization = globalization;
        }

        protected IReadOnlyAxis Axis { get; }
        protected ISS_GetImageId GetImageId { get; }
        public ICableArticlesProvider CableArticlesProvider { get; }
        public ICableSelectionsProvider CableSelectionsProvider { get; }
        public IHintMessagesProvider HintMessagesProvider { get; }
        public IDialogUpdateProvider DialogUpdateProvider { get; }
        protected ISizerGlobalization Globalization { get; }

        /// <summary>
        /// Not cached: each call asks the provider, so a type stored through
        /// SetCableSegmentationType is seen at once.
        /// </summary>
        public CableSegmentationType GetCableSegmentationType()
        {
            return CableSelectionsProvider.GetCableSegmentationType();
        }

        /// <summary>
        /// Dependent settings are brought in line before the new type is stored. Mounting
        /// components are switched off when the type cannot carry them, and the power connector is
        /// only meaningful for NoCable. Any other type resets it to NoPowerConnector; switching
        /// to NoCable sets the default connector when none is chosen, and keeps an explicit
        /// choice.
        /// </summary>
        public void SetCableSegmentationType(CableSegmentationType value)
        {
            // Runs before the new type is stored, so the provider never holds the new type
            // together with a mounting flag it cannot use.
            if (!value.CanHaveMountingComponents())
            {
                CableSelectionsProvider.SetAddMountingComponents(false);
            }

            if (value != CableSegmentationType.NoCable)
            {
                CableSelectionsProvider.SetPowerConnector(S120MoMoPowerConnectorType.NoPowerConnector);
            }

            // Reads the connector after the previous step, which was skipped for NoCable, so an
            // explicit connector choice survives; for example NoCable with NoPowerConnector stored
            // becomes NoCable with Default.
            if (value == CableSegmentationType.NoCable && CableSelectionsProvider.GetPowerConnector() == S120MoMoPowerConnectorType.NoPowerConnector)
            {
                CableSelectionsProvider.SetPowerConnector(S120MoMoPowerConnectorType.Default);
            }

            // The type is written after its dependent settings and before the dialog update, so
            // the refresh sees a consistent set of values.
            CableSelectionsProvider.SetCableSegmentationType(value);

            HandleUserInput();
        }

        public List<CableSegmentationType> GetCableSegmentationTypeValueList()
        {
            return CableSegmentationTypeValueList;
        }

        public bool AreMountingComponentsAvailable()
        {
            // True when at least one available basic cable names a cabinet-bushing flange and the
            // current type allows mounting components; an empty AvailableBasicCables list gives
            // false whatever the type.
            return AvailableBasicCables.Any(x => !string.IsNullOrEmpty(x.CabinetBushingMountingFlange) && GetCableSegmentationType().CanHaveMountingComponents());
        }

        public bool GetAddMountingComponents()
        {
            return CableSelectionsProvider.GetAddMountingComponents();
        }

        public void SetAddMountingComponents(bool value)
        {
            CableSelectionsProvider.SetAddMountingComponents(value);

            HandleUserInput();
        }

        public int GetCableExtensionCount()
        {
            // Derived from the stored segmentation type, so it changes whenever
            // SetCableSegmentationType does.
            return CableSelectionsProvider.GetCableSegmentationType().ExtensionCount();
        }

        protected Cable SelectedBasicCable { get; set; } = default;

        public Cable GetSelectedBasicCable()
        {
            return SelectedBasicCable;
        }

        /// <summary>
        /// The selection is stored first because GetConnectionArticles and GetHintMessages both
        /// read SelectedBasicCable; extension and adapter selections are left as they are.
        /// </summary>
        public void SetSelectedBasicCable(Cable cable)
        {
            SetSelectedBasicCableInternal(cable);

            CableArticlesProvider.SetCableArticles(GetConnectionArticles());
            HintMessagesProvider.SetHintMessages(GetHintMessages());

            HandleUserInput();
        }

        /// <summary>
        /// Accepts only the three extension types; AdapterCable or BasicCable makes
        /// GetExtensionIndex throw, so adapter writes go through SetExtensionCableInternal instead.
        /// </summary>
        protected void SetSelectedExtensionCable(ArticleAtConnectionType connectionType, Cable cable)
        {
            SelectedExtensionCableArray[GetExtensionIndex(connectionType)] = cable;
        }

        protected Cable GetSelectedExtensionCable(ArticleAtConnectionType connectionType)
        {
            var index = GetExtensionIndex(connectionType);
            return SelectedExtensionCableArray[index];
        }

        /// <summary>
        /// Maps First, Second and Third extension to 0, 1 and 2; any other value throws
        /// InvalidEnumArgumentException.
        /// </summary>
        private static int GetExtensionIndex(ArticleAtConnectionType connectionType)
        {
            return connectionType switch
            {
                ArticleAtConnectionType.FirstExtensionCable => 0,
                ArticleAtConnectionType.SecondExtensionCable => 1,
                ArticleAtConnectionType.ThirdExtensionCable => 2,
                _ => throw new InvalidEnumArgumentException("extension index")
            };
        }

        /// <summary>
        /// Each extension position the current extension count makes relevant is reconciled against
        /// its candidate list; positions beyond the count are cleared so they add no article.
        /// </summary>
        protected void UpdateSelectedExtensionCables()
        {
            var extensionCount = GetCableExtensionCount();

            var extensionProducts = new List<(ArticleAtConnectionType, List<Cable>)>
            {
                (ArticleAtConnectionType.FirstExtensionCable, AvailableFirstExtensionCables),
                (ArticleAtConnectionType.SecondExtensionCable, AvailableSecondExtensionCables),
                (ArticleAtConnectionType.ThirdExtensionCable, AvailableThirdExtensionCables)
            };

            foreach (var extensionProduct in extensionProducts)
            {
                // IsExtensionRelevant is given the count of extensions of the stored segmentation
                // type, read once before the loop.
                if (extensionProduct.Item1.IsExtensionRelevant(extensionCount))
                {
                    UpdateSelectedAdapterOrExtensionCable(extensionProduct.Item1, extensionProduct.Item2);
                }
                else
                {
                    SetExtensionCableInternal(extensionProduct.Item1, default);
                }
            }
        }

        /// <summary>
        /// Reconciles the adapter selection when the stored type has an adapter cable and clears it
        /// otherwise.
        /// </summary>
        protected void UpdateSelectedAdapterCables()
        {
            if (GetCableSegmentationType().HasAdapterCable())
            {
                UpdateSelectedAdapterOrExtensionCable(ArticleAtConnectionType.AdapterCable, AvailableAdapterCables);
            }
            else
            {
                SetExtensionCableInternal(ArticleAtConnectionType.AdapterCable, default);
            }
        }

        public NumericInputValue GetBasicCableMinLength()
        {
            return CableSelectionsProvider.GetBasicCableMinLength();
        }

        /// <summary>
        /// Minimum-length setters only store the value and trigger a dialog update; they do not
        /// change any selection or rebuild the article list.
        /// </summary>
        public void SetBasicCableMinLength(NumericInputValue cableLength)
        {
            CableSelectionsProvider.SetBasicCableMinLength(cableLength);

            HandleUserInput();
        }

        public NumericInputValue GetFirstExtensionCableMinLength()
        {
            return CableSelectionsProvider.GetFirstExtensionCableMinLength();
        }

        public void SetFirstExtensionCableMinLength(NumericInputValue cableLength)
        {
            CableSelectionsProvider.SetFirstExtensionCableMinLength(cableLength);

            HandleUserInput();
        }

        public Cable GetSelectedFirstExtensionCable()
        {
            return GetSelectedExtensionCable(ArticleAtConnectionType.FirstExtensionCable);
        }

        /// <summary>
        /// Same sequence as SetSelectedBasicCable for the first extension slot: store, rebuild
        /// articles and hints, then refresh.
        /// </summary>
        public void SetSelectedFirstExtensionCable(Cable cable)
        {
            SetExtensionCableInternal(ArticleAtConnectionType.FirstExtensionCable, cable);

            CableArticlesProvider.SetCableArticles(GetConnectionArticles());
            HintMessagesProvider.SetHintMessages(GetHintMessages());

            HandleUserInput();
        }

        public NumericInputValue GetSecondExtensionCableMinLength()
        {
            return CableSelectionsProvider.GetSecondExtensionCableMinLength();
        }

        public void SetSecondExtensionCableMinLength(NumericInputValue cableLength)
        {
            CableSelectionsProvider.SetSecondExtensionCableMinLength(cableLength);

            HandleUserInput();
        }

        public Cable GetSelectedSecondExtensionCable()
        {
            return GetSelectedExtensionCable(ArticleAtConnectionType.SecondExtensionCable);
        }

        public void SetSelectedSecondExtensionCable(Cable cable)
        {
            SetExtensionCableInternal(ArticleAtConnectionType.SecondExtensionCable, cable);

            CableArticlesProvider.SetCableArticles(GetConnectionArticles());
            HintMessagesProvider.SetHintMessages(GetHintMessages());

            HandleUserInput();
        }

        public NumericInputValue GetThirdExtensionCableMinLength()
        {
            return CableSelectionsProvider.GetThirdExtensionCableMinLength();
        }

        public void SetThirdExtensionCableMinLength(NumericInputValue cableLength)
        {
            CableSelectionsProvider.SetThirdExtensionCableMinLength(cableLength);

            HandleUserInput();
        }

        public Cable GetSelectedThirdExtensionCable()
        {
            return GetSelectedExtensionCable(ArticleAtConnectionType.ThirdExtensionCable);
        }

        public void SetSelectedThirdExtensionCable(Cable cable)
        {
            SetExtensionCableInternal(ArticleAtConnectionType.ThirdExtensionCable, cable);

            CableArticlesProvider.SetCableArticles(GetConnectionArticles());
            HintMessagesProvider.SetHintMessages(GetHintMessages());

            HandleUserInput();
        }

        public NumericInputValue GetAdapterCableMinLength()
        {
            return CableSelectionsProvider.GetAdapterCableMinLength();
        }

        public void SetAdapterCableMinLength(NumericInputValue cableLength)
        {
            CableSelectionsProvider.SetAdapterCableMinLength(cableLength);

            HandleUserInput();
        }

        protected Cable SelectedAdapterCable { get; set; } = default;

        public Cable GetSelectedAdapterCable()
        {
            return SelectedAdapterCable;
        }

        /// <summary>
        /// Writes the property directly, which has the same effect as SetExtensionCableInternal
        /// with AdapterCable.
        /// </summary>
        public void SetSelectedAdapterCable(Cable cable)
        {
            SelectedAdapterCable = cable;

            CableArticlesProvider.SetCableArticles(GetConnectionArticles());
            HintMessagesProvider.SetHintMessages(GetHintMessages());

            HandleUserInput();
        }

        public string GetImageIdMotorSite()
        {
            return ImageIdMotorSite;
        }

        public string GetImageIdConverterSite()
        {
            return ImageIdConverterSite;
        }

        public string GetSmxTextConverterSite()
        {
            return SmxTextConverterSite;
        }

        /// <summary>
        /// An empty or null key matches the first variant whose basic-cable reference is also
        /// empty; any other key needs an exact string match. Returns null when nothing matches.
        /// </summary>
        protected virtual ConnectionVariantInfo GetConnectionVariantInfo(string relatedConnectionVariantBasicCable)
        {
            var list = ConnectionVariants;
            if (string.IsNullOrEmpty(relatedConnectionVariantBasicCable))
            {
                return list.FirstOrDefault(x => string.IsNullOrEmpty(x.CableReferences.BasicCable));
            }

            return list.FirstOrDefault(x => x.CableReferences.BasicCable == relatedConnectionVariantBasicCable);
        }

        protected bool AreCableExtensionsAvailable()
        {
            // These checks all give false when ConnectionVariants is empty.
            return ConnectionVariants.Where(x => x.IsExtensionAllowed).Any();
        }

        protected bool AreBasicCablesWithAdapterAvailable()
        {
            // True when some variant references an adapter cable; the next method is its
            // counterpart, so both can be true together.
            return ConnectionVariants.Where(x => !string.IsNullOrEmpty(x.CableReferences.AdapterCable)).Any();
        }

        protected bool AreBasicCablesWithoutAdapterAvailable()
        {
            return ConnectionVariants.Where(x => string.IsNullOrEmpty(x.CableReferences.AdapterCable)).Any();
        }

        protected bool IsAnyVariantWithBasicCableAvailable()
        {
            return ConnectionVariants.Where(x => !string.IsNullOrEmpty(x.CableReferences.BasicCable)).Any();
        }

        /// <summary>
        /// Yields zero or one article: one for the selected cable of that extension position, none
        /// when the slot is empty.
        /// </summary>
        protected List<CableArticleInformation> GetArticlesForExtensionCable(ArticleAtConnectionType connectionType)
        {
            var resultValue = new List<CableArticleInformation>();

            var selectedExtensionCable = GetSelectedExtensionCable(connectionType);
            if (selectedExtensionCable != null)
            {
                resultValue.Add(GetArticleForCable(selectedExtensionCable, connectionType));
            }

            return resultValue;
        }

        protected void SetSelectedBasicCableInternal(Cable cable)
        {
            SelectedBasicCable = cable;
        }

        /// <summary>
        /// Routes AdapterCable to SelectedAdapterCable and everything else to the extension array,
        /// where a non-extension type such as BasicCable throws.
        /// </summary>
        protected void SetExtensionCableInternal(ArticleAtConnectionType connectionType, Cable cable)
        {
            if (connectionType == ArticleAtConnectionType.AdapterCable)
            {
                SelectedAdapterCable = cable;
            }
            else
            {
                SetSelectedExtensionCable(connectionType, cable);
            }
        }

        /// <summary>
        /// A null cable throws. A missing length becomes 0 both in the article text and in the
        /// stored length, and the connector names are passed only for pre-assembled cables,
        /// otherwise empty strings.
        /// </summary>
        protected CableArticleInformation GetArticleForCable(Cable cable, ArticleAtConnectionType connectionType)
        {
            if (cable == null)
            {
                throw new ArgumentNullException(nameof(cable));
            }

            var articleText = CableOrderListHelper.GetCableProductArticleText(Globalization, cable.Length.DomainValue?.Value ?? 0, cable.Description, cable.IsPreAssembled ? cable.ConnectorMotor : string.Empty, cable.IsPreAssembled ? cable.ConnectorConverter : string.Empty);
            return new CableArticleInformation(connectionType, cable.OrderNumber, cable.ManufacturerName, cable.IsTrailable, cable.IsCableDrum, cable.Length.DomainValue ?? new Siemens.Sizer.Significance.SZDouble(0), cable.Description, cable.IsPreAssembled ? cable.ConnectorMotor : string.Empty, cable.IsPreAssembled ? cable.ConnectorConverter : string.Empty, articleText);
        }

        protected IEnumerable<string> GetHintMessages()
        {
            // With no basic cable selected the key is empty, so the hints come from the variant
            // that has no basic-cable reference.
            var relevantConnectionVariant = GetConnectionVariantInfo(SelectedBasicCable?.RelatedConnectionVariantBasicCable ?? string.Empty);
            if (relevantConnectionVariant == null)
            {
                return new List<string>();
            }

            // Returns the variant's own hint collection; a new empty list is returned only when no
            // variant matches.
            return relevantConnectionVariant.Hints4BasicCable;
        }

        /// <summary>
        /// Clears the selection first, so every early return below leaves no basic cable selected.
        /// </summary>
        protected void UpdateSelectedBasicCable()
        {
            SetSelectedBasicCableInternal(default);

            // Types without a basic cable keep the cleared selection.
            if (!CableSelectionsProvider.GetCableSegmentationType().HasBasicCable())
            {
                return;
            }

            var availableProducts = AvailableBasicCables;
            // The saved articles come from the last SetCableArticles call, so the previous basic
            // cable guides which new candidate is picked.
            var savedCableArticles = CableArticlesProvider.GetCableArticles();
            var selectedCableArticle = savedCableArticles.Find(x => x.ArticleAtConnectionType == ArticleAtConnectionType.BasicCable);
            var selectedIsTrailable = selectedCableArticle?.IsTrailable;
            if (selectedCableArticle == null && !availableProducts.Any())
            {
                return;
            }

            // With no saved article the first candidate wins, so the list order decides the
            // default.
            if (selectedCableArticle == null)
            {
                SetSelectedBasicCableInternal(availableProducts.First());
                return;
            }

            // The order-number match comes first; otherwise a cable with the same trailable status
            // as the saved one is chosen. Example: saved article X trailable, candidates A not
            // trailable and B trailable, no X, so B is selected.
            var productWithTheSameOrderNumber = availableProducts.Find(x => x.OrderNumber == selectedCableArticle.OrderNumber);
            if (productWithTheSameOrderNumber != null)
            {
                SetSelectedBasicCableInternal(productWithTheSameOrderNumber);
                return;
            }

            var productWithTheSameTrailableStatus = availableProducts.Find(x => x.IsTrailable == selectedIsTrailable);
            if (productWithTheSameTrailableStatus != null)
            {
                SetSelectedBasicCableInternal(productWithTheSameTrailableStatus);
                return;
            }

            // Reached when a saved article exists but nothing matched; an empty list leaves no
            // selection, otherwise the first candidate is used.
            if (!availableProducts.Any())
            {
                SetSelectedBasicCableInternal(default);
            }
            else
            {
                SetSelectedBasicCableInternal(availableProducts.First());
            }
        }

        /// <summary>
        /// Same priority as UpdateSelectedBasicCable: saved order number, then trailable status,
        /// then first candidate. Unlike it, the selection is not cleared first, so with no saved
        /// article and an empty list the current selection is kept.
        /// </summary>
        private void UpdateSelectedAdapterOrExtensionCable(ArticleAtConnectionType connectionType, List<Cable> availableProducts)
        {
            // A type without any cable clears this position before the candidate list is even
            // checked for null.
            if (!CableSelectionsProvider.GetCableSegmentationType().HasCable())
            {
                SetExtensionCableInternal(connectionType, default);
                return;
            }

            ArgumentNullException.ThrowIfNull(availableProducts, nameof(availableProducts));
            var savedCableArticles = CableArticlesProvider.GetCableArticles();
            var selectedCableArticle = savedCableArticles.Find(x => x.ArticleAtConnectionType == connectionType);
            var selectedIsTrailable = selectedCableArticle?.IsTrailable;
            if (selectedCableArticle == null && !availableProducts.Any())
            {
                return;
            }

            if (selectedCableArticle == null)
            {
                SetExtensionCableInternal(connectionType, availableProducts.First());
                return;
            }

            var productWithTheSameOrderNumber = availableProducts.Find(x => x.OrderNumber == selectedCableArticle.OrderNumber);
            if (productWithTheSameOrderNumber != null)
            {
                SetExtensionCableInternal(connectionType, productWithTheSameOrderNumber);
                return;
            }

            var productWithTheSameTrailableStatus = availableProducts.Find(x => x.IsTrailable == selectedIsTrailable);
            if (productWithTheSameTrailableStatus != null)
            {
                SetExtensionCableInternal(connectionType, productWithTheSameTrailableStatus);
                return;
            }

            if (!availableProducts.Any())
            {
                SetExtensionCableInternal(connectionType, default);
            }
            else
            {
                SetExtensionCableInternal(connectionType, availableProducts.First());
            }
        }

        /// <summary>
        /// Builds the order list in this sequence: basic cable, extensions one to three, mounting
        /// flange, additional articles of the basic-cable variant, articles per extension, adapter
        /// cable.
        /// </summary>
        protected List<CableArticleInformation> GetConnectionArticles()
        {
            var result = new List<CableArticleInformation>();

            // Types without a cable contribute only the power-connector article, and only when
            // that connector has a non-blank order number.
            if (!CableSelectionsProvider.GetCableSegmentationType().HasCable())
            {
                result.AddRange(GetArticleForPowerConnector(CableSelectionsProvider.GetPowerConnector()));
                return result;
            }

            var extensionCount = GetCableExtensionCount();
            if (SelectedBasicCable != null)
            {
                result.Add(GetArticleForBasicCable(SelectedBasicCable));
            }

            result.AddRange(GetArticleForExtensionCables());

            if (SelectedBasicCable != null)
            {
                result.AddRange(GetArticlesForMountingFlange(SelectedBasicCable, GetAddMountingComponents() && GetCableSegmentationType().CanHaveMountingComponents()));
                var relevantConnectionVariant = GetConnectionVariantInfo(SelectedBasicCable.RelatedConnectionVariantBasicCable);
                // When no variant matches the basic cable, an empty list is returned, and the
                // basic and extension articles collected so far are not included.
                if (relevantConnectionVariant == null)
                {
                    return new List<CableArticleInformation>();
                }

                result.AddRange(GetAddArticlesForBasicCable(relevantConnectionVariant));
                result.AddRange(GetAddArticlesForExtensionCables(SelectedBasicCable, extensionCount));
            }

            // The adapter article is added whether or not a basic cable is selected.
            if (SelectedAdapterCable != null)
            {
                result.Add(GetArticleForAdapterCable(SelectedAdapterCable));
            }

            return result;
        }

        private static List<CableArticleInformation> GetArticleForPowerConnector(S120MoMoPowerConnectorType powerConnectorType)
        {
            var articles = new List<CableArticleInformation>();

            // A connector type whose order number is blank adds no article.
            var orderNumber = powerConnectorType.GetOrderNumber();
            if (!string.IsNullOrWhiteSpace(orderNumber))
            {
                articles.Add(GetArticleForOrderNumber(orderNumber, ArticleAtConnectionType.PowerConnector));
            }

            return articles;
        }

        /// <summary>
        /// The cable's per-extension article list is repeated once per extension. Example: a count
        /// of 2 with articles P and Q gives P, Q, P, Q; a count of 0 or an empty list gives
        /// nothing.
        /// </summary>
        private List<CableArticleInformation> GetAddArticlesForExtensionCables(Cable selectedBasicCable, int extensionCount)
        {
            if (extensionCount is 0)
            {
                return new List<CableArticleInformation>();
            }

            if (!selectedBasicCable.AddArticlesPerExtension.Any())
            {
                return new List<CableArticleInformation>();
            }

            var extensionArticles = new List<CableArticleInformation>();
            for (var i = 0; i < extensionCount; i++)
            {
                extensionArticles.AddRange(GetArticlesForOrderNumbers(selectedBasicCable.AddArticlesPerExtension, ArticleAtConnectionType.AdditionalArticlePerExtension));
            }

            return extensionArticles;
        }

        private static IEnumerable<CableArticleInformation> GetAddArticlesForBasicCable(ConnectionVariantInfo relevantConnectionVariant)
        {
            return GetArticlesForOrderNumbers(relevantConnectionVariant.CableReferences.AdditionalArticles, ArticleAtConnectionType.AdditionalArticleForBasicCable).ToList();
        }

        /// <summary>
        /// Adds the cabinet-bushing article only when mounting components are requested and the
        /// basic cable names a flange order number.
        /// </summary>
        private static IEnumerable<CableArticleInformation> GetArticlesForMountingFlange(Cable selectedBasicCable, bool addMountingComponents)
        {
            if (!addMountingComponents)
            {
                return new List<CableArticleInformation>();
            }

            if (string.IsNullOrEmpty(selectedBasicCable.CabinetBushingMountingFlange))
            {
                return new List<CableArticleInformation>();
            }

            return new List<CableArticleInformation>() { GetArticleForOrderNumber(selectedBasicCable.CabinetBushingMountingFlange, ArticleAtConnectionType.CabinetBushing) };
        }

        /// <summary>
        /// Empty extension slots are skipped by GetArticlesForExtensionCable, so this holds between
        /// zero and three articles, in slot order.
        /// </summary>
        private List<CableArticleInformation> GetArticleForExtensionCables()
        {
            var resultValue = new List<CableArticleInformation>();

            resultValue.AddRange(GetArticlesForExtensionCable(ArticleAtConnectionType.FirstExtensionCable));
            resultValue.AddRange(GetArticlesForExtensionCable(ArticleAtConnectionType.SecondExtensionCable));
            resultValue.AddRange(GetArticlesForExtensionCable(ArticleAtConnectionType.ThirdExtensionCable));

            return resultValue;
        }

        private CableArticleInformation GetArticleForBasicCable(Cable selectedBasicCable)
        {
            return GetArticleForCable(selectedBasicCable, ArticleAtConnectionType.BasicCable);
        }

        private CableArticleInformation GetArticleForAdapterCable(Cable selectedAdapterCable)
        {
            return GetArticleForCable(selectedAdapterCable, ArticleAtConnectionType.AdapterCable);
        }

        /// <summary>
        /// Builds an order-number-only article: the number gets hyphens, it is not trailable and
        /// not a drum, its length is -1, and the manufacturer and text fields are empty.
        /// </summary>
        private static CableArticleInformation GetArticleForOrderNumber(string orderNumber, ArticleAtConnectionType connectionType)
        {
            return new CableArticleInformation(connectionType, ArticleWithQuantity.AddHyphens(orderNumber), string.Empty, false, false, new Siemens.Sizer.Significance.SZDouble(-1), string.Empty, string.Empty, string.Empty, string.Empty);
        }

        /// <summary>
        /// Creates one article per order number in input order, so duplicate numbers give duplicate
        /// articles.
        /// </summary>
        private static IEnumerable<CableArticleInformation> GetArticlesForOrderNumbers(IEnumerable<string> orderNumbers, ArticleAtConnectionType connectionType)
        {
            var resultValue = new List<CableArticleInformation>();

            foreach (var orderNumber in orderNumbers)
            {
                resultValue.Add(GetArticleForOrderNumber(orderNumber, connectionType));
            }

            return resultValue;
        }

        /// <summary>
        /// Every public setter ends here, so the dialog refresh runs after the provider values have
        /// been written.
        /// </summary>
        protected void HandleUserInput()
        {
            DialogUpdateProvider.HandleUserInput();
        }

        /// <summary>
        /// Overwrites the placeholder image IDs: the motor side always uses the motor product type,
        /// and the converter side uses the product type the axis reports.
        /// </summary>
        protected virtual void UpdateDeviceImageIds()
        {
            ImageIdMotorSite = ArticleImageProvider.GetDeviceImageId(ProductType.Motor, Axis, GetImageId);
            ImageIdConverterSite = ArticleImageProvider.GetDeviceImageId(Axis.GetConverterProductType(), Axis, GetImageId);
        }
    }
}
