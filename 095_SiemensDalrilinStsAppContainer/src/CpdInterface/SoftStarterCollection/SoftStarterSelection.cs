/*
 * Builds Cpd wrappers around the engine elements for soft starter selection and the starting-time
 * graph, and reads protection-device options stored as JSON. The constructor rejects a null
 * adapter, copies its element list and then looks up each element by a fixed Id and casts it. The
 * soft starter collection wrapper receives the selected-starter Id element and
 * GetSoftStartersList, which turns each engine soft starter element into a SoftStarter model. The
 * private protection-details element is read only by the two protection-option getters, which pick
 * a JSON string by key and deserialize it.
 */
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.CpdAdapter;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.NotificationService;
using Siemens.Dalrilin.Sts.AppContainer.Middleware;
using Sts.Engine;
using Sts.Engine.VirtualUI;
using STS_3RW.Model;
using STS_3RW.Model.FeederComponents;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;

namespace Siemens.Dalrilin.Sts.AppContainer.CpdInterface.SoftStarterCollection
{
    /// <summary>
    /// Every public property is assigned once, in the constructor, and is read-only from outside.
    /// </summary>
    public class SoftStarterSelection : ISoftStarterSelection
    {
        /// <summary>
        /// Copied from the adapter once; all lookups by Id run against this list.
        /// </summary>
        private readonly List<InputElementBase> stsElements;
        /// <summary>
        /// Handed to the numeric, text and read-only wrappers, including the ones built for each
        /// starter in GetSoftStartersList.
        /// </summary>
        private readonly INotificationService notificationService;
        /// <summary>
        /// Not exposed; it holds named JSON strings in ItemsWithDetails that the protection-option
        /// getters read.
        /// </summary>
        private CpdListInputElement protectionDeviceDetails;

        public CpdChartElement SelectedStartCycleChart { get; private set; }
        public CpdListInputElement ControlSupplyVoltage { get; private set; }
        public CpdListInputElement RatedOperationalVoltage { get; private set; }
        public CpdListInputElement TypeOfTerminals { get; private set; }
        public CpdTextInputElement FinalArticleNumber { get; private set; }
        public CpdNumericInputElement RealStartingTime { get; private set; }
        public CpdCollection<SoftStarterElement, ISoftStarter> SoftStarters { get; private set; }
        public CpdListInputElement FeederComponentsCoordinationType1 { get; private set; }
        public CpdListInputElement FeederComponentsCoordinationType2 { get; private set; }
        public CpdListInputElement Contactors { get; private set; }
        public CpdListInputElement Accessories { get; private set; }
        public CpdBooleanInputElement IsSelectedSoftStarterInsideDelta { get; private set; }
        public CpdBooleanInputElement IsContactorMandatory { get; private set; }

        /// <summary>
        /// A null adapter throws ArgumentNullException with an empty parameter name;
        /// notificationService is stored first because the wrappers created during instantiation
        /// receive it.
        /// </summary>
        public SoftStarterSelection(IEngineAdapter engineAdapter, INotificationService notificationService)
        {
            if (engineAdapter == null) throw new ArgumentNullException(string.Empty);
            this.notificationService = notificationService;
            stsElements = engineAdapter.Elements.ToList();
            InstantiateSoftStarterSelectionElements();
        }

        private void InstantiateSoftStarterSelectionElements()
        {
            // As with every lookup here, a missing Id yields a null element and a wrongly typed
            // element makes the cast throw InvalidCastException.
            var starterCollection =
                (CollectionElement<SoftStarterElement>)stsElements.Find(
                    el => el.Id == "SelectionTab.SoftStarters");
            var starterId = (TextInputElement)stsElements.Find(el => el.Id == "SelectionTab.SelectedStarterId");
            SelectedStartCycleChart = new CpdChartElement(
                (ChartElement)stsElements.Find(el => el.Id == "SelectionTab.SoftStartCycleChart"));
            // GetSoftStartersList is passed as the function that turns the engine collection into
            // ISoftStarter models.
            SoftStarters = new CpdCollection<SoftStarterElement, ISoftStarter>(starterCollection, starterId, GetSoftStartersList);
            ControlSupplyVoltage = new CpdListInputElement((ListInputElement)stsElements.Find(el =>
                el.Id == "SelectionTab.ControlSupplyVoltage"));
            RatedOperationalVoltage = new CpdListInputElement((ListInputElement)stsElements.Find(el =>
                el.Id == "SelectionTab.RatedOperationalVoltage"));
            TypeOfTerminals = new CpdListInputElement(
                (ListInputElement)stsElements.Find(el => el.Id == "SelectionTab.TypeOfTerminals"));
            // GetSoftStartersList reads RealStartingTime.Value, so this wrapper supplies the
            // starting time copied into every starter model.
            RealStartingTime = new CpdNumericInputElement(
                (NumericInputElement)stsElements.Find(el => el.Id == "GraphTab.RealStartingTime"),
                notificationService);
            FinalArticleNumber =
                new CpdTextInputElement((TextInputElement)stsElements.Find(el =>
                    el.Id == "SelectionTab.FinalArticleNumber"), notificationService);
            FeederComponentsCoordinationType1 = new CpdListInputElement((ListInputElement)stsElements.Find(el =>
                el.Id == "SelectionTab.FeederComponentsCoordinationType1.Details"));
            FeederComponentsCoordinationType2 = new CpdListInputElement((ListInputElement)stsElements.Find(el =>
                el.Id == "SelectionTab.FeederComponentsCoordinationType2.Details"));
            Contactors = new CpdListInputElement((ListInputElement)stsElements.Find(el =>
                el.Id == "SelectionTab.ContactorsList.Details"));
            Accessories = new CpdListInputElement((ListInputElement)stsElements.Find(el =>
                el.Id == "SelectionTab.ArticleNumbers.Detail"));
            IsSelectedSoftStarterInsideDelta = new CpdBooleanInputElement((BooleanInputElement)stsElements.Find(el =>
                el.Id == "SelectionTab.IsSelectedSoftStarterInsideDelta"));
            IsContactorMandatory = new CpdBooleanInputElement((BooleanInputElement)stsElements.Find(el =>
                el.Id == "SelectionTab.IsContactorMandatory"));
            protectionDeviceDetails =
                new CpdListInputElement((ListInputElement)stsElements.Find(el =>
                    el.Id == "SelectionTab.ProtectionOptionsElement.Details"));

        }


        /// <inheritdoc />
        public IecProtectionOptions? GetIecProtectionOptions(CoordinationType coordinationType)
        {


            // Type1 reads the item keyed "AllProtectionOptionsToC1"; any other coordination type
            // reads "AllProtectionOptionsToC2".
            var detailsJson = coordinationType == CoordinationType.Type1
                ? protectionDeviceDetails.ItemsWithDetails
                    .FirstOrDefault(i => i.Key == "AllProtectionOptionsToC1").Value
                : protectionDeviceDetails.ItemsWithDetails.FirstOrDefault(i => i.Key == "AllProtectionOptionsToC2")
                    .Value;

            // Null or empty JSON returns null without calling the deserializer; JsonSerializer
            // with default options matches property names case-sensitively.
            return string.IsNullOrEmpty(detailsJson)
                ? null
                : JsonSerializer.Deserialize<IecProtectionOptions>(detailsJson);
        }


        /// <inheritdoc />
        public UlProtectionOptions? GetUlProtectionOptions(SCCRType sccrType)

        {

            // Only SCCRType.Standard reads "AllProtectionOptionsStdSccr"; every other SCCR type
            // reads "AllProtectionOptionsHighSccr".
            var detailsJson = sccrType == SCCRType.Standard
                ? protectionDeviceDetails.ItemsWithDetails.FirstOrDefault(i => i.Key == "AllProtectionOptionsStdSccr")
                    .Value
                : protectionDeviceDetails.ItemsWithDetails.FirstOrDefault(i => i.Key == "AllProtectionOptionsHighSccr")
                    .Value;
            // As in the IEC variant, missing or empty JSON gives null rather than an empty options
            // object.
            return string.IsNullOrEmpty(detailsJson)
    ? null
    : JsonSerializer.Deserialize<UlProtectionOptions>(detailsJson);
        }

        /// <summary>
        /// Builds one SoftStarter per engine element. Most fields wrap the engine element
        /// read-only, but RealStartingTime is the shared value at build time, the same for every
        /// starter. The description joins the first seven characters of the article number, the
        /// family value and optional suffixes; for example, "1234567-XY" with family "F", a fan and
        /// no inside delta gives "1234567F_AdditionalFan". An article number shorter than seven
        /// characters makes Substring throw. ToList builds the list once, so enumerating the result
        /// again does not create new wrappers.
        /// </summary>
        private IEnumerable<ISoftStarter> GetSoftStartersList(CollectionElement<SoftStarterElement> starterCollection)
        {
            return starterCollection.Value.Select(softStarter =>
                new SoftStarter
                {
                    Id = new CpdReadonlyElement<string>(softStarter.IdElement, notificationService),
                    ArticleNumber =
                        new CpdReadonlyElement<string>(softStarter.ArticleNumber, notificationService),
                    MaxNumStartsPerHour =
                        new CpdReadonlyElement<int>(softStarter.MaxNumStartsPerHour, notificationService),
                    RatedCurrent = new CpdReadonlyElement<double>(softStarter.RatedCurrent, notificationService),
                    RealStartingTime = RealStartingTime.Value,
                    OverloadClass = new CpdReadonlyElement<string>(softStarter.OverloadClass, notificationService),
                    ThermalLoadPercentage =
                        new CpdReadonlyElement<int>(softStarter.ThermalLoadPercentage, notificationService),
                    IsOverloadClassApplicable =
                        new CpdReadonlyElement<bool>(softStarter.IsOverloadClassApplicable, notificationService),
                    Family = softStarter.Family.Value.ToString(CultureInfo.InvariantCulture),
                    Description = softStarter.ArticleNumber.Value.Substring(0, 7) + softStarter.Family.Value +
                                  (softStarter.HasAdditionalFan.Value ? "_AdditionalFan" : string.Empty) +
                                  (softStarter.IsInsideDelta.Value ? "_InsideDelta" : string.Empty)
                }
            ).Cast<ISoftStarter>().ToList();
        }
    }
}
