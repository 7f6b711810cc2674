using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Enums;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.ControlPanelDesignerIcons;
using Siemens.Dalrilin.CPD.SLD.Enums;
using Siemens.Dalrilin.CPD.SLD.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Siemens.Dalrilin.CPD.SLD.Common
{
    /// <summary>
    /// Stateless layout, overlap and message helpers shared by the SLD views and the strategy
    /// helper.
    /// </summary>
    internal static class SldUtility
    {
        /// <summary>
        /// Gets items from componentCollection that has the same Top but greater Left in an ascending manner.
        /// </summary>
        /// <param name="top">The Top</param>
        /// <param name="left">The Left</param>
        /// <param name="componentCollection">The list of sld components</param>
        /// <returns>Sorted list in ascending order based in Left property</returns>
        public static IEnumerable<InfeedBaseViewModel> GetItemsWithSameTop(double top, double left, IEnumerable<SldViewModelBase> componentCollection)
        {
            List<InfeedBaseViewModel> infeedCollection = new List<InfeedBaseViewModel>();

            foreach (SldViewModelBase component in componentCollection)
            {
                // Top uses the tolerant IsEqual, but Left must be strictly greater, so an infeed
                // at exactly the same Left is left out.
                if (component is InfeedBaseViewModel infeed
                    && component.Top.IsEqual(top)
                    && component.Left > left)
                {
                    infeedCollection.Add(infeed);
                }
            }

            // OrderBy is deferred, so the sort runs each time the result is enumerated. Ascending
            // Left lets a caller walk the infeeds to the right of the reference in order.
            return infeedCollection.OrderBy(x => x.Left);
        }

        /// <summary>
        /// Checks if two infeed components is overlapping to each other.
        /// </summary>
        /// <param name="infeed1">infeed1</param>
        /// <param name="infeed2">infeed2</param>
        /// <param name="infeed1Offset">The the right left of infeed 1.</param>
        /// <returns>True if they are overlapping. Otherwise false.</returns>
        public static bool AreTwoInfeedsOverlapping(SldViewModelBase infeed1, SldViewModelBase infeed2, double infeed1Offset)
        {
            // A null argument, or the same instance passed twice, is never reported as
            // overlapping.
            if ((infeed2 != null)
                && (infeed1 != null)
                && !infeed1.Equals(infeed2))
            {
                // check if on same line
                if (infeed1.Top.Equals(infeed2.Top))
                {
                    // Right edge of infeed2. The caller supplies infeed1's right edge as
                    // infeed1Offset instead of it being computed here.
                    double infeed2OffsetRight = infeed2.Left + infeed2.Width;
                    // Overlap means either edge of infeed2 lies within infeed1's span, or infeed2
                    // covers that whole span. The bounds are inclusive, so touching counts: infeed1
                    // spanning 0 to 30 and infeed2 starting at 30 overlap.
                    if ((infeed2.Left >= infeed1.Left && infeed2.Left <= infeed1Offset)
                        || (infeed2OffsetRight >= infeed1.Left && infeed2OffsetRight <= infeed1Offset)
                        || (infeed2.Left <= infeed1.Left && infeed2OffsetRight >= infeed1Offset))
                    {
                        // overlapped
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Checks if a reference infeed is overlapping to any infeed in the collection.
        /// </summary>
        /// <param name="infeedCollection">The Infeed collection</param>
        /// <param name="refInfeed">The reference infeed.</param>
        /// <returns>True if there is any overlapping, otherwise false.</returns>
        public static bool IsOverlappingToAnyInfeed(IEnumerable<SldViewModelBase> infeedCollection, InfeedBaseViewModel refInfeed)
        {
            // Unlike AreTwoInfeedsOverlapping, Top is not compared here; only horizontal spans are
            // tested. The loop stops at the first hit.
            foreach (SldViewModelBase infeed in infeedCollection)
            {
                // refInfeed is checked inside the loop, so a null refInfeed gives false for any
                // collection, including an empty one.
                if ((refInfeed != null)
                    && (infeed != null)
                    && !infeed.Equals(refInfeed))
                {
                    double infeedOffsetRight = infeed.Left + infeed.Width;
                    double refInfeedOffsetRight = refInfeed.Left + refInfeed.Width;
                    // Inclusive edges again. A reference spanning 60 to 90 overlaps an infeed
                    // spanning 30 to 60, because they share 60.
                    if ((refInfeed.Left >= infeed.Left && refInfeed.Left <= infeedOffsetRight)
                        || (refInfeedOffsetRight >= infeed.Left && refInfeedOffsetRight <= infeedOffsetRight)
                        || (refInfeed.Left <= infeed.Left && refInfeedOffsetRight >= infeedOffsetRight))
                    {
                        // overlapped
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Set a Infeed Border.
        /// </summary>
        /// <param name="listView">The List View.</param>
        /// <param name="infeed">The List view binded with List of infeed components.</param>
        /// <param name="color">The Sold Color.</param>
        public static void SetInfeedBorder(ListView listView, InfeedBaseViewModel infeed, SolidColorBrush color)
        {
            // The container is null when the item has no generated ListViewItem or the list view
            // is null; then nothing is changed.
            if (listView?.ItemContainerGenerator?
                .ContainerFromItem(infeed) is not ListViewItem infeedListViewItem)
            {
                return;
            }

            //// The border that shows when the infeed is overlapping
            infeedListViewItem.BorderBrush = color;

            //// The thickness of the border that shows when infeed is overlapping
            infeedListViewItem.BorderThickness = new Thickness(2);
        }

        /// <summary>
        /// Set Infeed Border.
        /// </summary>
        /// <param name="listView">The ListView.</param>
        /// <param name="items">The list of IEC Infeed Component.</param>
        /// <param name="color">The Color.</param>
        public static void SetInfeedBorder(ListView listView, IList<InfeedIecViewModel> items, SolidColorBrush color)
        {
            // A null list is ignored, and each item is handled independently.
            if (items != null)
            {
                foreach (InfeedIecViewModel infeed in items)
                {
                    SetInfeedBorder(listView, infeed, color);
                }
            }
        }

        /// <summary>
        /// Get the sld height for user defined load.
        /// </summary>
        /// <param name="loadLocation">Load Location.</param>
        /// <returns>sld height.</returns>
        public static double GetSldHeightForUserDefinedLoad(LoadLocation loadLocation)
        {
            // Inside-cabinet loads use the shorter static height (358 instead of 665).
            return loadLocation == LoadLocation.InsideCabinet
                    ? SldConstants.StaticInsideCabinetSldHeight
                    : SldConstants.StaticSldHeight;
        }

        /// <summary>
        /// Returns the SLD width based on feeder config.
        /// </summary>
        /// <param name="feeder">Feeder</param>
        /// <param name="isFromMainCircuitView">whether opened from Main Circuit view</param>
        /// <param name="isFromReport">whether opened from report</param>
        /// <returns>SLD width</returns>
        public static double GetSldWidth(ICpdFeeder feeder, bool isFromMainCircuitView, bool isFromReport)
        {
            // The report flag is checked first, so a report gets 650 even when
            // isFromMainCircuitView is also set.
            if (isFromReport)
            {
                return SldConstants.SldInReportWidth;
            }

            // Outside the main circuit view, the width is always the widest starter width, 350,
            // whatever the feeder.
            if (!isFromMainCircuitView)
            {
                return SldConstants.StarDeltaStarterWidth;
            }

            // Soft starters are sized by their delta configuration. Every other load, and a null
            // feeder, is sized by start type.
            if (feeder?.AssociatedLoad?.LoadType == CpdElectricalLoadType.MotorSoftStarted)
            {
                return GetSoftStarterSldWidth(feeder.SoftStarterConfig);
            }

            return GetAllLoadSldWidth(feeder?.StartType);
        }

        /// <summary>
        /// Returns the soft starter SLD width.
        /// </summary>
        /// <param name="softStarterConfig">softStarterConfig</param>
        /// <returns>SLD width</returns>
        private static double GetSoftStarterSldWidth(ISoftStarterConfig softStarterConfig)
        {
            // Either inside-delta flag gives 350. A null config, or both flags false, gives 300.
            if (softStarterConfig?.IsLineContactorInsideDelta == true || softStarterConfig?.IsSoftStarterInsideDelta == true)
            {
                return SldConstants.StarDeltaStarterWidth;
            }

            return SldConstants.ReverseStarterWidth;
        }

        /// <summary>
        /// Returns the load SLD width.
        /// </summary>
        /// <param name="startType">startType</param>
        /// <returns>SLD width</returns>
        private static double GetAllLoadSldWidth(Cyravex.Plugin.Product.LoadFeeder.StartType? startType)
        {
            // A null or unlisted start type falls back to the direct starter width, 250.
            return startType switch
            {
                Cyravex.Plugin.Product.LoadFeeder.StartType.StarDelta => SldConstants.StarDeltaStarterWidth,
                Cyravex.Plugin.Product.LoadFeeder.StartType.Reversing => SldConstants.ReverseStarterWidth,
                _ => SldConstants.DirectStarterWidth,
            };
        }

        /// <summary>
        /// Returns the warning message based on calculation status and feeder.
        /// </summary>
        /// <param name="textProvider">textProvider</param>
        /// <param name="calculationStatus">calculationStatus</param>
        /// <param name="feeder">feeder</param>
        /// <returns>Warning message</returns>
        public static string GetWarningMessage(ITextProvider textProvider, CalculationStatus calculationStatus, ICpdFeeder feeder = null)
        {
            // Stays null when there is no text provider, so callers can get null rather than text.
            string warningMessage = null;
            if (textProvider != null)
            {
                if (calculationStatus == CalculationStatus.MissingCurveData)
                {
                    // User-defined loads get a two-part title and message separated by one blank
                    // line. Other loads get the missing-curve text.
                    if ((feeder?.AssociatedLoad?.LoadType) == CpdElectricalLoadType.UserDefinedLoad)
                    {
                        string firstLine = textProvider.GetText("CalculationFailedStatusTitle");
                        string secondLine = textProvider.GetText("CalculationFailedStatusMessage");
                        warningMessage = firstLine + Environment.NewLine + Environment.NewLine + secondLine;
                    }
                    else
                    {
                        warningMessage = textProvider.GetText("MissingCurveWarningMessage");
                    }
                }
                else if (calculationStatus == CalculationStatus.CalculationFailed)
                {
                    warningMessage = textProvider.GetText("CalculationFailedWarningMessage");
                }
                else if (calculationStatus == CalculationStatus.NotSupported)
                {
                    warningMessage = GetNotSupportedMessage(textProvider, calculationStatus, feeder);
                }
                else
                {
                    // Every other status falls here, so calling this for a successful status still
                    // yields the internal error text.
                    warningMessage = textProvider.GetText("InternalErrorWarningMessage");
                }
            }

            return warningMessage;
        }

        /// <summary>
        /// Returns the icon type based on calculation status.
        /// </summary>
        /// <param name="calculationStatus">calculationStatus</param>
        /// <returns>Icon Type</returns>
        public static IconType GetIconType(CalculationStatus calculationStatus)
        {
            // NotSupported is the only status shown as info; all others show the warning icon.
            if (calculationStatus != CalculationStatus.NotSupported)
            {
                return IconType.WarningIcon;
            }

            return IconType.InfoIcon;
        }

        /// <summary>
        /// Returns the load top for user defined load.
        /// </summary>
        /// <param name="loadLocation">loadLocation</param>
        /// <returns>Load Top</returns>
        private static double GetLoadTopForLoadLocation(LoadLocation loadLocation)
        {
            if (loadLocation == LoadLocation.InsideCabinet)
            {
                // Height stacked above an inside-cabinet load: connection segments, two cables of
                // 45 each, the extra line of 121, and fixed offsets.
                return (SldConstants.ConnectionLength * Constants.Const_OneAndHalf) +
                    SldConstants.CableHeight + SldConstants.CableHeight + (SldConstants.ConnectionLength * Constants.Const_OneAndHalf) +
                     SldConstants.ExtraConnectionLine + Constants.Const_Eight + Constants.Const_Ten;
            }
            else
            {
                // Full feeder stack above the load: fuse 55, contactor 33, overload relay 20,
                // three cables of 45, the connection segments, the extra line of 121, and the same
                // fixed offsets.
                return (SldConstants.ConnectionLength * Constants.Const_OneAndHalf) + SldConstants.FuseHeight + SldConstants.CableHeight
                        + SldConstants.ContactorHeight + (SldConstants.ConnectionLength * Constants.Const_Two) + SldConstants.ConnectionThickness
                        + SldConstants.ConnectionLength + SldConstants.OverloadRelayHeight + SldConstants.ConnectionLength + SldConstants.CableHeight
                        + SldConstants.ConnectionLength + SldConstants.CableHeight + SldConstants.ConnectionLength + SldConstants.ExtraConnectionLine
                        + Constants.Const_Eight + Constants.Const_Ten;
            }
        }

        /// <summary>
        /// Returns the load top for user defined load.
        /// </summary>
        /// <param name="load">load</param>
        /// <returns>Load Top</returns>
        public static double GetLoadTopForUseDefinedLoad(this ICpdElectricalLoad load)
        {
            // A null load gives a top of 0.
            double loadTop = 0;
            if (load != null)
            {
                loadTop = GetLoadTopForLoadLocation(load.LoadLocation);
            }

            return loadTop;
        }

        /// <summary>
        /// Returns the load top for Power supply load.
        /// </summary>
        /// <param name="load">load</param>
        /// <returns>Load Top</returns>
        public static double GetLoadTopForPowerSupplyLoad(this ICpdElectricalLoad load)
        {
            // Power supply loads share the user-defined layout, so both change together.
            return GetLoadTopForUseDefinedLoad(load);
        }

        /// <summary>
        /// Gets the data of the specified type from the <see cref="IDataObject"/>.
        /// </summary>
        /// <typeparam name="TData">The type of the data to retrieve from the <see cref="IDataObject"/>.</typeparam>
        /// <param name="dataObject">The data object.</param>
        /// <returns>An instance of <typeparamref name="TData"/> if found; otherwise null.</returns>
        public static TData GetData<TData>(this IDataObject dataObject)
        {
            // For a value-type TData, absent data comes back as null and the unboxing cast throws.
            return (TData)dataObject.GetData(typeof(TData));
        }

        private static string GetNotSupportedMessage(ITextProvider textProvider, CalculationStatus calculationStatus, ICpdFeeder feederIec)
        {
            // Returns empty, not null, so a NotSupported status with no feeder yields an empty
            // message.
            if (feederIec == null || calculationStatus != CalculationStatus.NotSupported)
            {
                return string.Empty;
            }

            // Switching technology is checked before load type, so a hybrid feeder gets the hybrid
            // text even when its load is a soft starter.
            if (feederIec.SwitchingTechnology == FeederSwitchingTechnology.Hybrid)
            {
                return textProvider.GetText("HybridStarterOverloadClassNoneInfoText");
            }

            return feederIec.AssociatedLoad?.LoadType == CpdElectricalLoadType.MotorSoftStarted ?
                textProvider.GetText("InfoMessageNoSoftStarterCableDim") : textProvider.GetText("CableDimensioningNotSupported");
        }

        /// <summary>
        ///  Returns the whether the soft starter is inside the delta.
        /// </summary>
        /// <param name="feeder">feeder</param>
        /// <returns>feeder</returns>
        public static bool CheckIfSoftStarterInsideDelta(ICpdFeeder feeder)
        {
            if (feeder?.AssociatedLoad?.LoadType == CpdElectricalLoadType.MotorSoftStarted)
            {
                // A missing config counts as not inside delta.
                return feeder.SoftStarterConfig?.IsSoftStarterInsideDelta ?? false;
            }

            return false;
        }

        /// <summary>
        /// Returns the contactor icon based on the product standard(IEC/UL).
        /// </summary>
        /// <param name="electricalStandard">The Electrical Standard</param>
        /// <returns>The icon</returns>
        public static UIElement GetContactorIcon(Cyravex.Plugin.Product.LoadFeeder.ElectricalStandard electricalStandard)
        {
            // Any other standard returns null, so callers must handle a missing icon.
            return electricalStandard switch
            {
                Cyravex.Plugin.Product.LoadFeeder.ElectricalStandard.UL => new ContactorUlIcon(),
                Cyravex.Plugin.Product.LoadFeeder.ElectricalStandard.Iec => new ContactorIcon(),
                _ => null,
            };
        }
    }
}
