/*
 * When the reader or an antenna selection changes, this rebuilds the ordered antenna accessory
 * list and the antenna cable option from the current selections. Accessories and cables are
 * resolved the same way: pick one antenna, then ask the service for articles of that antenna alone
 * and for the reader and antenna together. Both sequences are empty unless the reader option is
 * visible and set and an antenna is resolved.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator.TriggeredActions
{
    internal class AntennaAccessories : IdentTriggeredActionBase
    {
        #region Lifecycle

        public AntennaAccessories(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer) : base(serviceWrapper, modelInitializer)
        {
        }

        #endregion Lifecycle

        #region IIdentTriggeredAction

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "ReaderMlfb";
                yield return "AntennaMlfb";
                yield return "OptionalAntennaMlfb";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var accessoryList = RfidStructureHelper.GetAntennaAccessoryList(model);
            // GetAccessoryMlfbs is an iterator, so its service lookups run only when the result is
            // enumerated.
            UpdateOrderedArticleList(model, accessoryList, GetAccessoryMlfbs(model));

            UpdateAntennaCableOption(model);
        }

        #endregion IIdentTriggeredAction

        #region Methods

        private void UpdateAntennaCableOption(IGraph model)
        {
            var option = RfidStructureHelper.GetAntennaCableOption(model);
            var values = GetCableMlfbs(model).ToList();
            // ToList makes the cable lookups run once for both the visibility check and the value
            // update. With no cables the option is hidden.
            option.Visible = values.Any();
            SetAvailableValuesAndTrySelectValue(option, values);
        }

        private IEnumerable<string> GetAccessoryMlfbs(IGraph model)
        {
            var readerMlfbOption = RfidStructureHelper.GetReaderMlfbOption(model);
            // A hidden reader option gives an empty sequence, the same result as a visible but
            // unset one.
            if (readerMlfbOption.Visible)
            {
                if (!readerMlfbOption.HasValue)
                    yield break;

                var antennaMlfb = GetAntennaMlfb(model);
                if (antennaMlfb == null)
                    yield break;

                // Accessories of the antenna alone come first, then the "IdentAccessory" articles
                // for the reader and antenna pair. Articles found by both calls are not merged.
                foreach (var mlfb in ServiceWrapper.GetAccessories(antennaMlfb))
                    yield return mlfb;

                foreach (var mlfb in ServiceWrapper.GetTwoArticleAccessoriesOfArticleGroup(readerMlfbOption.Value, antennaMlfb, "IdentAccessory"))
                    yield return mlfb;
            }
        }

        private static string? GetAntennaMlfb(IGraph model)
        {
            var antennaMlfbOption = RfidStructureHelper.GetAntennaMlfbOption(model);
            var optionalAntennaMlfbOption = RfidStructureHelper.GetOptionalAntennaMlfbOption(model);

            // The main antenna wins when both are visible and set, so the optional antenna is used
            // only as a fallback. Null means neither option gives an antenna.
            if (antennaMlfbOption.Visible && antennaMlfbOption.HasValue)
            {
                return antennaMlfbOption.Value;
            }
            else if (optionalAntennaMlfbOption.Visible && optionalAntennaMlfbOption.HasValue)
            {
                return optionalAntennaMlfbOption.Value;
            }

            return null;
        }

        private IEnumerable<string> GetCableMlfbs(IGraph model)
        {
            var readerMlfbOption = RfidStructureHelper.GetReaderMlfbOption(model);
            if (readerMlfbOption.Visible)
            {
                if (!readerMlfbOption.HasValue)
                    yield break;

                var antennaMlfb = GetAntennaMlfb(model);
                if (antennaMlfb == null)
                    yield break;

                // Cables of the antenna alone come first, then the "Cable" articles for the reader
                // and antenna pair.
                foreach (var mlfb in ServiceWrapper.GetArticlesOfArticleGroupForSingleArticle(antennaMlfb, "Cable"))
                    yield return mlfb;

                foreach (var mlfb in ServiceWrapper.GetTwoArticleAccessoriesOfArticleGroup(readerMlfbOption.Value, antennaMlfb, "Cable"))
                    yield return mlfb;
            }
        }

        #endregion Methods
    }
}
