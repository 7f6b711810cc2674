/*
 * Turns a DcUpsRequirements object into five localized label/value rows for a details table,
 * filled once in the constructor.
 */
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Views.Converter;
using System;
using System.Collections.Generic;
using Cyravex.Collections;
using Cyravex.Talnedor.Product.PsuConfigurator.data.Printing;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core.Calculation.Requirements;
using Cyravex.Text;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.ViewModels.Popups
{
    internal class DcUpsRequirementsViewModel
    {
        private readonly ITextProvider<string> _textProvider;

        /// <summary>
        /// Nothing in this class refills Items after the constructor, so later changes to the
        /// requirements object are not reflected.
        /// </summary>
        public FastObservableCollection<DetailsPopupTableTuple> Items { get; } = new FastObservableCollection<DetailsPopupTableTuple>();

        public DcUpsRequirementsViewModel(DcUpsRequirements dcUpsRequirements, ITextProvider<string> textProvider)
        {
            // Must come before the AddRange below: CreateTuples is a lazy iterator, and Tuple
            // reads _textProvider while AddRange enumerates it.
            _textProvider = textProvider;
            Items.AddRange(CreateTuples(dcUpsRequirements));
        }

        private IEnumerable<DetailsPopupTableTuple> CreateTuples(DcUpsRequirements dcUpsRequirements)
        {
            yield return Tuple("DcUsvConfigurator.Loads.Title.RequestedValues.LoadCurrent", dcUpsRequirements.Current.AsString());
            // Duration goes through the shared seconds converter without culture or parameter; a
            // null result becomes an empty string.
            yield return Tuple("DcUsvConfigurator.Loads.Title.RequestedValues.BufferTime", FormatSecondsConverter.Instance.Convert(dcUpsRequirements.Duration, null, null, null)?.ToString() ?? string.Empty);
            yield return Tuple("DcUsvConfigurator.Loads.Title.RequestedValues.MinimalBufferVoltage", dcUpsRequirements.MinimumBufferVoltage.AsString());
            yield return Tuple("DcUsvConfigurator.Loads.Title.RequestedValues.AmbientTemperature", dcUpsRequirements.AmbientTemperature.AsString());
            // Unlike the other values, the target lifetime is written with plain ToString.
            yield return Tuple("DcUsvConfigurator.Loads.Title.RequestedValues.TargetLifeTime", dcUpsRequirements.TargetLifeTime.ToString());
        }

        private DetailsPopupTableTuple Tuple(string textId, string value)
        {
            // The label is the localized text for textId; the value is used as given.
            return new DetailsPopupTableTuple(_textProvider.GetText(textId), value);
        }
    }
}
