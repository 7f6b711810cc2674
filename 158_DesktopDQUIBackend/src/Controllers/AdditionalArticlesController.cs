/*
 * Keeps in memory the list of additional articles for the currently selected DQ adapter. The list
 * is reloaded from the adapter whenever the selection changes or the change observer notifies this
 * object. Initialize subscribes to the selection manager, takes the selected adapter's
 * AdditionalArticle and registers with the change observer; a selection change runs Deinitialize
 * and then Initialize. Adding, deleting and updating articles edit the in-memory list and then
 * write the whole list back through SaveArticles; each of these does nothing while no adapter is
 * set. New order numbers are classed as accessory, catalogue cable or custom cable by looking them
 * up through the database adapter.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.DQ.UI.Backend.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.DateTime;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Globalization;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices;
using Shared.DQ.DomainServices.Interfaces.Database;
using Shared.DQ.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Significance;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Desktop.DQ.UI.Backend.Controllers
{
    public sealed class AdditionalArticlesController : IAdditionalArticlesController, IChangeNotifiable
    {
        /// <summary>
        /// Matches either "6SL" or "6FX" in any letter case, followed by 4 alphanumerics, an
        /// optional hyphen, 5 alphanumerics and an optional group of an optional hyphen plus 4
        /// alphanumerics. It also matches three letters, a colon and digits. For example,
        /// "6FX1234-ABCDE", "6fx1234abcde" and "ABC:42" match, and "6FX123-ABCDE" does not.
        /// </summary>
        private const string RegularExpressionForDqCableOrderNumbers = @"^((6[sS][lL]|6[fF][xX])[a-zA-Z0-9]{4}[-]?[a-zA-Z0-9]{5}([-]?[a-zA-Z0-9]{4})?|[a-zA-Z]{3}\:[0-9]+)$";

        private readonly IDriveCliqSelectionManager _driveCliqSelectionManager;
        private readonly IDBAdapterForDriveCliq _dbAdapterForDriveCliq;
        private readonly ISizerGlobalization _globalization;
        private readonly IDateTimeProvider _dateTimeProvider;
        private readonly IChangeObserver _changeObserver;

        /// <summary>
        /// Null when no DQ adapter is selected; every public editing method checks it first.
        /// </summary>
        private IAdditionalArticleAdapter _adapter;
        private List<DriveCliqAdditionalArticle> _additionalArticles;

        /// <summary>
        /// Exposes the live list. A reload replaces it with a new list, while add and delete change
        /// it in place.
        /// </summary>
        public IReadOnlyList<DriveCliqAdditionalArticle> AdditionalArticles => _additionalArticles;

        public event EventHandler AdditionalArticlesChanged;

        public AdditionalArticlesController(
            IDriveCliqSelectionManager driveCliqSelectionManager,
            IDBAdapterForDriveCliq dbAdapterForDriveCliq,
            ISizerGlobalization globalization,
            IDateTimeProvider dateTimeProvider,
            IChangeObserver changeObserver)
        {
            _driveCliqSelectionManager = driveCliqSelectionManager;
            _dbAdapterForDriveCliq = dbAdapterForDriveCliq;
            _globalization = globalization;
            _dateTimeProvider = dateTimeProvider;
            _changeObserver = changeObserver;
            // Starting empty means AdditionalArticles is never null, even before Initialize.
            _additionalArticles = [];
        }

        public void Initialize()
        {
            _driveCliqSelectionManager.SelectedDQAdapterChanged += OnSelectedDQAdapterChanged;

            _adapter = _driveCliqSelectionManager.SelectedDQAdapter?.AdditionalArticle;

            RegisterForDriveCliqEvents();
        }

        public void Deinitialize()
        {
            _driveCliqSelectionManager.SelectedDQAdapterChanged -= OnSelectedDQAdapterChanged;

            UnregisterFromDriveCliqEvents();

            _adapter = null;
        }

        private void OnSelectedDQAdapterChanged(object sender, EventArgs e)
        {
            // Deinitialize runs first so that unregistering uses the old adapter's Id before
            // Initialize picks up the new adapter.
            Deinitialize();
            Initialize();
        }

        private void RegisterForDriveCliqEvents()
        {
            // Even without an adapter the list is reloaded, which clears it and tells listeners.
            if (_adapter == null)
            {
                OnDriveCliqAdditionalArticlesHaveChanged(this, EventArgs.Empty);
                return;
            }

            // Registers under the adapter's Id for the single identification 91000. Notify does
            // not check which notification arrived.
            var identifications = new HashSet<int> { 91000 };
            _changeObserver.Register(this, _adapter.Id, identifications);

            OnDriveCliqAdditionalArticlesHaveChanged(this, EventArgs.Empty);
        }

        private void UnregisterFromDriveCliqEvents()
        {
            if (_adapter == null)
            {
                return;
            }

            _changeObserver.UnRegister(this, _adapter.Id);
        }

        /// <summary>
        /// Explicit interface implementation that returns the runtime type of this object.
        /// </summary>
        Type IChangeNotifiable.GetType()
        {
            return GetType();
        }

        /// <summary>
        /// Any notification set, even an empty one, causes a full reload from the adapter.
        /// </summary>
        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            OnDriveCliqAdditionalArticlesHaveChanged(this, EventArgs.Empty);
        }

        private void OnDriveCliqAdditionalArticlesHaveChanged(object sender, EventArgs e)
        {
            LoadAdditionalArticles();
        }

        private void LoadAdditionalArticles()
        {
            // With no adapter, the list is cleared.
            if (_adapter != null)
            {
                // ToList builds a new list, which the editing methods then change in place.
                _additionalArticles = _adapter.GetArticles().ToList();
                AdditionalArticlesChanged?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                _additionalArticles = [];
                AdditionalArticlesChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// A null configLength leaves the configurator length to the cable-data default in
        /// CreateAdditionalArticleByOrderNumber.
        /// </summary>
        public void AddProductByOrderNumber(string orderNumber, SZDouble? configLength = null)
        {
            if (_adapter is null || string.IsNullOrEmpty(orderNumber))
            {
                return;
            }

            var newArticle = CreateAdditionalArticleByOrderNumber(id: null, orderNumber, configLength);
            // Only SaveArticles follows the in-memory change; AdditionalArticlesChanged is not
            // raised here.
            _additionalArticles.Add(newArticle);
            _adapter.SaveArticles(_additionalArticles);
        }

        public void DeleteAdditionalArticle(string id)
        {
            if (_adapter is null)
            {
                return;
            }

            // RemoveAll drops every article with this id. The list is saved only if at least one
            // article was removed, so an unknown id writes nothing.
            if (_additionalArticles.RemoveAll(a => a.Id == id) > 0)
            {
                _adapter.SaveArticles(_additionalArticles);
            }
        }

        public void UpdateAdditionalArticle(string id,
            string description,
            SZDouble customLength,
            string comment)
        {
            if (_adapter is null)
            {
                return;
            }

            var articleToUpdate = _additionalArticles.FirstOrDefault(x => x.Id == id);
            if (articleToUpdate == null)
            {
                return;
            }

            // The replacement keeps the order number, id, configurator length, IsCustom flag and
            // CreationTime. Only the description, custom length and comment come from the caller.
            var updatedArticle = new DriveCliqAdditionalArticle(articleToUpdate.OrderNumber, new DriveCliqAdditionalArticleData(
                description,
                customLength,
                articleToUpdate.Data.ConfiguratorLength,
                comment, 
                articleToUpdate.Data.IsCustom),
                id)
            {
                CreationTime = articleToUpdate.CreationTime
            };

            // Writing back at the same index keeps the article's position in the saved list.
            var indexOfArticleToUpdate = _additionalArticles.IndexOf(articleToUpdate);
            _additionalArticles[indexOfArticleToUpdate] = updatedArticle;
            _adapter.SaveArticles(_additionalArticles);
        }

        /// <summary>
        /// Edits the caller's list in place, not _additionalArticles, and leaves custom articles
        /// untouched. An accessory gets only its description, with length 0. A cable gets its
        /// description plus the length derived from cable data. An order number found in neither
        /// lookup gets a null description passed to translation and length 0. Every rebuilt
        /// article's order number is passed through AddHyphens.
        /// </summary>
        public void UpdateAdditionalArticlesFieldsFromDatabase(IList<DriveCliqAdditionalArticle> additionalArticles)
        {
            for (int i = 0; i < additionalArticles.Count; i++)
            {
                DriveCliqAdditionalArticle article = additionalArticles[i];

                if (!article.Data.IsCustom)
                {
                    string articleDescription = null;
                    SZDouble? articleLength = null;

                    var accessory = _dbAdapterForDriveCliq?.GetDriveCliqAccessory(article.OrderNumber);
                    if (accessory != null)
                    {
                        articleDescription = accessory.Description;
                    }
                    else
                    {
                        var cable = _dbAdapterForDriveCliq?.GetDriveCliqCableByOrderNumber(article.OrderNumber);
                        if (cable != null)
                        {
                            articleDescription = cable.Description;
                            articleLength = DriveCliqCableHelper.GetLengthFromCableData(article.OrderNumber, cable);
                        }
                    }

                    var translatedDescription = _globalization.GetTranslatedText(articleDescription, true);

                    additionalArticles[i] = new DriveCliqAdditionalArticle(ArticleWithQuantity.AddHyphens(article.OrderNumber), new DriveCliqAdditionalArticleData(
                        translatedDescription,
                        articleLength ?? (SZDouble)0.0,// If the article does not exist, the length will be set as 0.0
                        article.Data.ConfiguratorLength,
                        article.Data.Comment,
                        article.Data.IsCustom),
                        article.Id)
                    {
                        CreationTime = article.CreationTime
                    };
                }
            }
        }

        /// <summary>
        /// Modify the additionalArticle to use it for updating.
        /// </summary>
        /// <param name="orderNumber">The orderNumber used for new result</param>
        /// <param name="configuratorLengthValue">The length used for new result</param>
        /// <param name="id">The id used for new result</param>
        public void UpdateArticleByConfigurator(string orderNumber, SZDouble? configuratorLengthValue, string id)
        {
            if (_adapter is null || string.IsNullOrEmpty(orderNumber))
            {
                return;
            }

            var articleToUpdate = _additionalArticles.FirstOrDefault(x => x.Id == id);
            // The stored order number is compared with hyphens removed, using a case-sensitive
            // comparison. For example, a stored "6FX1234-ABCDE" and an incoming "6FX1234ABCDE"
            // count as equal, so nothing changes, even if only the length differs.
            if (articleToUpdate == null || orderNumber.Equals(articleToUpdate.OrderNumber.Replace("-", "")))
            {
                return;
            }

            // The replacement is built from scratch, so only the comment survives from the old
            // data. CreationTime is set only on the accessory path of the builder.
            var updatedArticle = CreateAdditionalArticleByOrderNumber(id, orderNumber, configuratorLengthValue, articleToUpdate.Data?.Comment ?? string.Empty);

            var indexOfArticleToUpdate = _additionalArticles.IndexOf(articleToUpdate);
            _additionalArticles[indexOfArticleToUpdate] = updatedArticle;
            _adapter.SaveArticles(_additionalArticles);
        }

        public bool IsOrderNumberValid(string orderNumber)
        {
            if (string.IsNullOrEmpty(orderNumber))
            {
                return false;
            }

            // A new Regex is built on every call.
            Regex regex = new(RegularExpressionForDqCableOrderNumbers);
            return regex.IsMatch(orderNumber);
        }

        private DriveCliqAdditionalArticle CreateAdditionalArticleByOrderNumber(
            string id,
            string orderNumber,
            SZDouble? configuratorLength = null,
            string comment = "")
        {
            // An accessory gets an empty description, both lengths 0, IsCustom false and the
            // current UTC time as CreationTime.
            if (_dbAdapterForDriveCliq?.GetDriveCliqAccessory(orderNumber) != null)
            {
                return new DriveCliqAdditionalArticle(
                    orderNumber, new DriveCliqAdditionalArticleData(string.Empty, (SZDouble)0.0, (SZDouble)0.0, comment, false), id)
                { CreationTime = _dateTimeProvider.UtcNow };
            }

            //set configurator length to cable data length
            var cable = _dbAdapterForDriveCliq?.GetDriveCliqCableByOrderNumber(orderNumber);

            // A cable counts as custom when the database has no cable for the order number, or
            // when no length can be derived from its data.
            var orderNumberIsCustom = cable is null;
            // Example: for a custom cable called with a null configuratorLength, both lengths are
            // 5.0. For a catalogue cable with derived length L, the default length is L, and the
            // configurator length is L unless a value was passed.
            var defaultCableLength = new SZDouble(5.0, 3);

            if (!orderNumberIsCustom)
            {
                var length = DriveCliqCableHelper.GetLengthFromCableData(orderNumber, cable);
                if (length.HasValue)
                {
                    defaultCableLength = length.Value;
                }
                else
                {
                    orderNumberIsCustom = true;
                }
            }

            // Only custom cables get a translated default description; catalogue cables start with
            // an empty one.
            var description = orderNumberIsCustom ?
                (_globalization.GetTranslatedText("ID_DriveCliq_CustomCable_Default_Description", true)) :
                string.Empty;

            var usedConfigLength = configuratorLength.GetValueOrDefault(defaultCableLength);

            // Unlike the accessory path, this path does not set CreationTime.
            return new DriveCliqAdditionalArticle(orderNumber, new DriveCliqAdditionalArticleData(description, defaultCableLength, usedConfigLength, comment, orderNumberIsCustom), id);
        }
    }
}
