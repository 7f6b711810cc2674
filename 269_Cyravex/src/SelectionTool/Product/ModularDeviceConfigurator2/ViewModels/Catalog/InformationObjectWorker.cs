/*
 * Turns article order numbers (Mlfbs) and catalog items into InformationValueObject entries for
 * the information display, then fills in accessories, certificate need, foreign-product flag,
 * images and prices that arrive asynchronously. ConvertToInformationObjects builds the base
 * entries. DefineMetaInformations then uses the selected slots of the shared ConfiguratorCore: it
 * takes accessories from a slot that already holds the article, or calculates them for the first
 * selected slot, and writes them into the core's accessory selection. RefreshAccessories and
 * StartMappingAccessoryMlfbs later rebuild accessory lists from that selection. Accessories are
 * held as one entry per distinct Mlfb with an occurrence count, and are expanded back to a flat
 * list with repeats when handed to services.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;
using Cyravex.Base.SelectionTool.Globalization;
using Cyravex.Base.Tracking;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core.ValueObjects;
using Cyravex.Text;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Base.ValueObjects.ModuleAccessories;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Catalog
{
    public class InformationObjectWorker : IInformationObjectWorker
    {        
        private const string ExistingAccessories = "Das Zubehör kann aus den ausgewählten Steckplätzen nicht ermittelt werden!! Bei der Informationsanzeige (rechts) wird bei einer Auswahl eines Katalogelementes die ausgewählten Steckplatze auf ihren Inhalt geprüft. " +
                                                                                "Kann die Bestellnummer des Katalogelmentes in einem der Slots gefunden werden, wird das entsprechende Zubehör des Slots angezeigt." + 
                                                                                "Nun wurde aber in mehr als einem Slot die Bestellnummer des Katalogelemntes gefunden werden. Dabei ist das Zubehör in den entsprechenden Steckplätzen nicht gleich." + 
                                                                                "Dieser Fall muss noch spezifiziert werden!!";
        /// <summary>
        /// Supplies the current device, the selected slots, the accessory selections and the
        /// user-change flag that every accessory step reads.
        /// </summary>
        private readonly ConfiguratorCore _core;


        public InformationObjectWorker(ConfiguratorCore core)
        {
            _core = core;
        }

        #region Public

        public IEnumerable<InformationValueObject> ConvertToInformationObjects(params string[] mlfbs)
        {
            // A null array yields an empty list rather than an exception.
            if (mlfbs == null)
                return new List<InformationValueObject>();

            // The entries are materialized with ToList, so the flags set below and the later price
            // callback all act on the same objects that are returned.
            var resultList = mlfbs.Select(mlfb => new InformationValueObject(mlfb, ServiceHelper.ProductService.GetArticleText(mlfb, ServiceHelper.CultureService.CurrentCulture))).ToList();
            foreach (var convertedObject in resultList)
            {
                // Only the first accessory type of an article is considered; an article without
                // any type is marked as not needing accessories and keeps its other flags
                // untouched.
                var mainAccessoriesType = ServiceHelper.AccessoryTypeService.GetAccessoriesTypes(convertedObject.ArticleMlfb).FirstOrDefault();

                if (string.IsNullOrEmpty(mainAccessoriesType))
                {
                    convertedObject.IsAccessoriesNeeded = false;
                    continue;
                }

                convertedObject.IsAccessoriesNeeded = true;

                // IsAccessoriesUndefined is only ever set to true here, when the service reports a
                // selection for this type on the current device type.
                if (ServiceHelper.AccessoryTypeService.HasAccessoriesSelection(mainAccessoriesType, _core.CurrentDevice.DeviceTypeId))
                {
                    convertedObject.IsAccessoriesUndefined = true;
                }

                convertedObject.IsForeignProduct = ServiceHelper.ProductService.IsMemberOfArticleGroup(convertedObject.ArticleMlfb, "ForeignProduct");
            }
            // Prices are requested only for members. The callback fills them into the already
            // returned objects later, so callers first see entries without a price.
            if (ServiceHelper.CommercialService.IsMember())
            {
                ServiceHelper.CommercialService.GetCommercialDataAsync(resultList.Select(item => item.ArticleMlfb), commercialDatas =>
                {
                    OnCommercialDataCallback(resultList, commercialDatas);
                });
            }
            return resultList;
        }

        public IEnumerable<InformationValueObject> ConvertToInformationObjects(IEnumerable<CatalogItem> catalogItems)
        {
            // Null catalog items and items that are not articles are dropped before conversion.
            return ConvertToInformationObjects(MlfbsOf(catalogItems));
        }

        public void DefineMetaInformations(IEnumerable<InformationValueObject> informationObjects)
        {
            if (_core == null)
                return;
            
            if (informationObjects == null)
                return;
            
            // If any selected slot is null, no entry gets meta information at all. An empty slot
            // selection passes, and every article then falls through to the calculated-accessory
            // path with a null slot.
            if (_core.SelectedSlots.Any(slot => null == slot))
                return;

            // Maps each selected slot to all its articles, ignoring those added by automatic
            // rules. ToDictionary throws if the same slot object appears twice.
            var slotArticleRelation = _core.SelectedSlots.ToDictionary(slot => slot, slot => slot.GetArticlesAll(ServiceHelper.SolutionGraph, SlotExtensions.IgnoreAutoRuleArticlesFilter));

            foreach (var informationObject in informationObjects)
            {
                informationObject.NeedCertificate = NeedArticleCertificate(informationObject) && !informationObject.IsForeignProduct;

                if (!informationObject.IsAccessoriesNeeded)
                {
                    informationObject.IsForeignProduct = ServiceHelper.ProductService.IsMemberOfArticleGroup(informationObject.ArticleMlfb, "ForeignProduct");
                    RefeshInformationObjectImages(informationObject);
                    continue;
                }

                // Collects every slot whose article list contains this article's Mlfb; if several
                // match, only the first is used below.
                var relationsWithCatalogArticle = slotArticleRelation.Where(relation => relation.Value.Any(article => article.Mlfb == informationObject.ArticleMlfb)).Select(relation => relation).ToList();
                if (relationsWithCatalogArticle.Count > 0)
                {
                    HasAllSameArticle(relationsWithCatalogArticle.Select(relation => relation.Value).ToList());
                }

                var relationWithCatalogArticle = relationsWithCatalogArticle.FirstOrDefault();

                IList<IGrouping<string, string>> accessoriesInformationObjects;
                var isAccessoryNeedSlotDefinition = false;
                var selectedSlot = _core.SelectedSlots.FirstOrDefault();

                // With no matching slot, FirstOrDefault returns a default KeyValuePair whose Key
                // is null. The accessories are then calculated for the first selected slot, and
                // the selection is later stored with saveAccessoryChoice set to true.
                if (null == relationWithCatalogArticle.Key)
                {
                    accessoriesInformationObjects = ServiceHelper.AccessoryTypeService.CalculateAccessoryMlfbs(_core.CurrentDevice, selectedSlot, informationObject.ArticleMlfb).GroupBy(item => item).ToList();
                    isAccessoryNeedSlotDefinition = true;
                }
                else
                {
                    // Keeps slot articles that are typed "Accessory" or "A", or that belong to the
                    // Accessory group, except pseudo articles. They are ordered by their Sorting
                    // property, and each group key is a Mlfb while the group holds its repeats.
                    accessoriesInformationObjects = relationWithCatalogArticle.Value.Where(accessory => accessory.Type == "Accessory" || accessory.Type == "A" || ServiceHelper.ProductService.IsMemberOfArticleGroup(accessory.Mlfb, "Accessory")).Where(acc => !ServiceHelper.ProductService.IsMemberOfArticleGroup(acc.Mlfb, "PseudoArticle")).OrderBy(Sorting).Select(acc => acc.Mlfb).GroupBy(item => item).ToList();
                    informationObject.AccessoriesDefineBySlot = true;
                }

                // When no accessory type exists for this article and slot, both accessory flags
                // are cleared and the list is emptied. The entry then only gets its image
                // refreshed, and its Accessories property is not assigned.
                if (!ServiceHelper.AccessoryTypeService.HasAccessoriesType(ServiceHelper.SolutionGraph, informationObject.ArticleMlfb, selectedSlot))
                {
                    informationObject.IsAccessoriesUndefined = false;
                    informationObject.IsAccessoriesNeeded = false;

                    accessoriesInformationObjects = Array.Empty<IGrouping<string, string>>();
                }

                if (!accessoriesInformationObjects.Any())
                {
                    RefeshInformationObjectImages(informationObject);
                    continue;
                }


                // Each group becomes one entry whose IdentityAccessoryMlfbsCount is its number of
                // repeats, for example slot contents A, A, B give A with 2 and B with 1. The
                // stable OrderBy ranks by article group and keeps the Sorting order within each
                // rank.
                var convertedObjects = accessoriesInformationObjects.Select(groupedAccessoryMlfb => new InformationValueObject(groupedAccessoryMlfb.Key, ServiceHelper.ProductService.GetArticleText(groupedAccessoryMlfb.Key, ServiceHelper.CultureService.CurrentCulture)) { IdentityAccessoryMlfbsCount = groupedAccessoryMlfb.Count() }).OrderBy(OrderAccessories).ToList();

                if (ServiceHelper.CommercialService.IsMember())
                {
                    ServiceHelper.CommercialService.GetCommercialDataAsync(convertedObjects.Select(item => item.ArticleMlfb),
                        (commercialData) =>
                        {
                            OnCommercialDataCallback(convertedObjects, commercialData);
                        });
                }

                // Expands the counted entries back to a flat list, for example A(2), B(1) to A, A,
                // B, which becomes the core's selection for this accessory type.
                var allMlfbs = GetMergedAccessoryAsSingleList(convertedObjects);
                UpdateAccessorySelection(informationObject, allMlfbs, isAccessoryNeedSlotDefinition);

                informationObject.Accessories = convertedObjects;

                informationObject.IsForeignProduct = ServiceHelper.ProductService.IsMemberOfArticleGroup(informationObject.ArticleMlfb, "ForeignProduct");
                RefeshInformationObjectImages(informationObject);
            }
        }


        public void RefeshInformationObjectImages(InformationValueObject infoObject)
        {
            if (infoObject == null)
                return;
            
            // An existing graphic presenter area is kept. Otherwise an icon presenter is built
            // from the composite of all the entry's Mlfbs, and the change notification is raised
            // in both cases.
            if (!(infoObject.ArticleImage is IGraphicPresenterArea))
            {
                var metaInfos = new GraphicMetaInfos(ServiceHelper.ProductService, ImageTypes.Icon);
                infoObject.ArticleImage = GraphicPresenterFactory.GetGraphicPresenter(infoObject.GetAllMlfbAsComposite(), metaInfos);
            }

            infoObject.PublishArticleImageChanged();
        }
        #endregion

        #region Private 

        private IEnumerable<string> GetMergedAccessoryAsSingleList(IEnumerable<InformationValueObject> accInfoObjects)
        {
            if (accInfoObjects == null)
                return new List<string>();


            var mergedAccessoriesMlfbs = new List<string>();
            foreach (var informationObject in accInfoObjects)
            {
                // A count of zero or less adds nothing for that entry.
                for (int i = 0; i < informationObject.IdentityAccessoryMlfbsCount; i++)
                {
                    mergedAccessoriesMlfbs.Add(informationObject.ArticleMlfb);
                }
            }

            return mergedAccessoriesMlfbs;
        }

        #region RefreshAccessory

        /// <summary>
        /// Realize the mapping from the catalogObject list item(AccessoryMlfbs : IList) to the Model selectedAccessories(IEnumerable)
        /// </summary>
        public IEnumerable<InformationValueObject> StartMappingAccessoryMlfbs(AccessoriesSelectionItem accSelection, InformationValueObject catalogInfoObject, List<InformationValueObject> accInfoObjects)
        {
            // A missing selection or catalog entry returns the given list unchanged, while a null
            // or empty accessory list returns a new empty list.
            if (accSelection == null)
                return accInfoObjects;

            if (catalogInfoObject == null)
                return accInfoObjects;

            if (accInfoObjects == null || !accInfoObjects.Any())
                return new List<InformationValueObject>();

            // 1. Get all Accessory Mlfbs (Available in catalog)
            var allMlfbs = GetMergedAccessoryAsSingleList(accInfoObjects).ToList();

            var mappedAccessoryMlfbs = new List<string>();

            /* Map mlfbs if a slot is selected */
            if (null != _core.SelectedSlots.FirstOrDefault())
            {
                // The mapping runs only when a first selected slot exists. Empty or null Mlfbs
                // from the mapping are dropped, and if nothing remains the unmapped list is used
                // instead.
                mappedAccessoryMlfbs = ServiceHelper.AccessoryTypeService.MapAccessoryMlfbs(accSelection.AccessoryType, catalogInfoObject.ArticleMlfb, allMlfbs, _core.CurrentDevice, _core.SelectedSlots.FirstOrDefault(), ServiceHelper.SolutionGraph).Where(mlfb => !string.IsNullOrEmpty(mlfb)).ToList();
            }
            var selectedAccessoryMlfbs = mappedAccessoryMlfbs.Any() ? mappedAccessoryMlfbs : allMlfbs;
            accSelection.AccessoryMlfbs = selectedAccessoryMlfbs;
            // The returned entries are built from the same list that the selection holds, so with
            // no slot, or an empty mapping, they follow the unmapped list.
            return UpdateIdentityAccessoryMlfbCount(selectedAccessoryMlfbs);
        }

        public void RefreshAccessories(AccessoriesSelectionItem accessoriesSelection, IEnumerable<InformationValueObject> informationValueObjects)
        {
            if (accessoriesSelection == null)
            {
                // A null selection removes the accessories from every given entry.
                ClearAccessories(informationValueObjects); 
                return;
            }

            // Rebuilds counted entries from the selection's flat list. Each call goes through
            // ConvertToInformationObjects, so prices for these new entries also arrive later
            // through the callback.
            var mergedIdentitiesCount = UpdateIdentityAccessoryMlfbCount(accessoriesSelection.AccessoryMlfbs).ToList();

            if(informationValueObjects==null)return;
            foreach (var informationObject in informationValueObjects)
            {
                // An entry whose article has no accessory type for the first selected slot is only
                // marked as not needing accessories; its existing Accessories stay as they are.
                if (!ServiceHelper.AccessoryTypeService.HasAccessoriesType(ServiceHelper.SolutionGraph, informationObject.ArticleMlfb, _core.SelectedSlots.FirstOrDefault()))
                {
                    informationObject.IsAccessoriesNeeded = false;
                    continue;
                }

                // Entries whose accessories came from a slot take the selection's list directly,
                // without checking the accessory type.
                if (informationObject.AccessoriesDefineBySlot)
                {
                    informationObject.Accessories = mergedIdentitiesCount;
                    RefeshInformationObjectImages(informationObject);
                    continue;
                }

                var mainAccessoriesType = ServiceHelper.AccessoryTypeService.GetAccessoriesTypes(informationObject.ArticleMlfb).FirstOrDefault();
                // Entries of another accessory type are left unchanged, so one selection only
                // updates entries of its own type.
                if (accessoriesSelection.AccessoryType != mainAccessoriesType)
                {
                    continue;
                }

                if (!_core.AccessoryChangedByUser)
                {
                    // Unless the user changed accessories, the list is remapped, and the
                    // selection's AccessoryMlfbs is overwritten by StartMappingAccessoryMlfbs. The
                    // remapped list replaces mergedIdentitiesCount, so later entries in the loop
                    // start from it.
                    mergedIdentitiesCount = StartMappingAccessoryMlfbs(accessoriesSelection, informationObject, mergedIdentitiesCount).ToList();
                }
                informationObject.Accessories = mergedIdentitiesCount;
                RefeshInformationObjectImages(informationObject);
            }
        }

        private void ClearAccessories(IEnumerable<InformationValueObject> informationValueObjects) => informationValueObjects.ToList().ForEach(item => item.Accessories = null);

        private IEnumerable<InformationValueObject> UpdateIdentityAccessoryMlfbCount(IEnumerable<string> mappedAccessoryMlfbs)
        {
            var mergedIdentitiesCount = new List<InformationValueObject>();
            // Converts each distinct Mlfb once and counts its repeats in the input, for example A,
            // A, B gives A with 2 and B with 1, in the order of first appearance.
            foreach (var convertedObject in ConvertToInformationObjects(mappedAccessoryMlfbs.Distinct().ToArray()))
            {
                convertedObject.IdentityAccessoryMlfbsCount = mappedAccessoryMlfbs.Count(x => x.Equals(convertedObject.ArticleMlfb));
                mergedIdentitiesCount.Add(convertedObject);
            }

            return mergedIdentitiesCount;
        }
        #endregion
        #region ConvertToInformationObjects

        private static string[] MlfbsOf(IEnumerable<CatalogItem> catalogItems)
            => catalogItems.Where(item => item != null && item.IsArticle).Select(item => item.Mlfb).ToArray();
        #endregion
        private static void OnCommercialDataCallback(List<InformationValueObject> informationObjects, IEnumerable<CommercialData> commercialDatas)
        {
            if (commercialDatas == null)
                return;
            
            if (informationObjects == null)
                return;
            
            foreach (var commercialData in commercialDatas)
            {
                // Only the first entry with a matching Mlfb gets the price, so a duplicate entry
                // for the same Mlfb stays without one.
                var informationObject = informationObjects.FirstOrDefault(article => article.ArticleMlfb == commercialData.Mlfb);
                if (informationObject != null)
                {
                    informationObject.PriceMode = commercialData.PriceMode;
                    // The displayed price is the one for a quantity of 1, formatted for the data's
                    // currency.
                    informationObject.ArticlePrize = Cyravex.Base.SelectionTool.Globalization.CurrencyHelper.GetDisplayedPrize(commercialData.Currency, commercialData.GetPrice(1), true);
                }
            }
        }

        private int Sorting(Article acc)
        {
            // A missing or non-numeric Sorting property gives -1, so such accessories are placed
            // before any with a non-negative value.
            if (int.TryParse(acc.GetProperty("Sorting")?.ToString(), out var sorting))
                return sorting;

            // keine Sortierung setzen
            return -1;
        }
        private void UpdateAccessorySelection(InformationValueObject informationObject, IEnumerable<string> accessoryMlfbs, bool saveAccessoryChoice)
        {
            if (informationObject == null)
                return;
            
            // Uses the same first accessory type as the conversion. Without a type, or without a
            // selection from the core, nothing is stored.
            var accessoryType = ServiceHelper.AccessoryTypeService.GetAccessoriesTypes(informationObject.ArticleMlfb).FirstOrDefault();
            if (string.IsNullOrEmpty(accessoryType))
                return;

            var accessoriesSelection = _core.GetAccessoriesSelection(accessoryType, saveAccessoryChoice);


            if (accessoriesSelection != null)
            {
                accessoriesSelection.AccessoryMlfbs = accessoryMlfbs;
            }
        }

        private int OrderAccessories(InformationValueObject arg)
        {
            // Ranks front plug modules first, cables second, connection modules third and
            // everything else last. The first matching group wins, so an article in both "Cable"
            // and "ConnectionModule" ranks 1.
            var articleGroups = Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core.ServiceHelper.ProductService.GetArticleGroupNames(arg.ArticleMlfb).ToArray();

            if (articleGroups.Contains("FrontplugModule"))
                return 0;
            if (articleGroups.Contains("Cable"))
                return 1;
            if (articleGroups.Contains("ConnectionModule"))
                return 2;
            return 3;
        }

        /// <summary>
        /// Compares each list with the first: both need the same total count, and each distinct
        /// Mlfb of the first must appear in the other. For example A, A, B against A, B, B passes,
        /// since both hold three items and contain A and B. Empty or null input counts as equal.
        /// </summary>
        private bool HasAllSameArticle(IList<IEnumerable<Article>> articleAmounts)
        {
            if (articleAmounts == null || !articleAmounts.Any())
                return true;

            var firstArticle = articleAmounts.First().Select(article => article.Mlfb);
            var distinctFirstArticle = firstArticle.Distinct().ToList();

            for (int i = 1; i < articleAmounts.Count; i++)
            {
                var compareArticle = articleAmounts[i].Select(article => article.Mlfb);
                var distinctCompareArticle = compareArticle.Distinct().ToList();

                if (firstArticle.Count() != compareArticle.Count())
                    return false;

                if (distinctFirstArticle.Intersect(distinctCompareArticle).Count() != distinctFirstArticle.Count())
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Holds the controller and IO system device types, whose articles are checked for
        /// certificates.
        /// </summary>
        private static readonly IEnumerable<string> DeviceTypesWithCertificate = DeviceTypes.Controller.All.Concat(DeviceTypes.IoSystems.All);

        private static bool NeedArticleCertificate(InformationValueObject informationObject)
        {
            // An article with a CertificateURL property whose value is empty never needs a
            // certificate. A missing property or a non-empty value leaves the decision to the
            // device-type check.
            if (ServiceHelper.ProductService.HasProperty(informationObject.ArticleMlfb, "CertificateURL"))
            {
                if (string.IsNullOrEmpty(ServiceHelper.ProductService.GetArticlePropertyValue(informationObject.ArticleMlfb, "CertificateURL").AsString()))
                {
                    return false;
                }
            }

            // A certificate is needed when any device type the article belongs to is a controller
            // or IO system type.
            return ServiceHelper.ProductService.GetDeviceTypeIdsForArticle(informationObject.ArticleMlfb).Select(deviceType => deviceType).Intersect(DeviceTypesWithCertificate).Any();
        }

        #endregion
    }
}
