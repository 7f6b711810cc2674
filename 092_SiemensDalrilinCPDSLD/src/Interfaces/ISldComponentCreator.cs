/*
 * Defines the factory used to build individual feeder-level parts of a single-line diagram, such
 * as cables, starters, contactors, fuses and warnings. Most methods take left and top coordinates
 * plus an optional showProperties flag and return an SldViewModelBase, so callers can collect the
 * results into one list.
 */
using System.Collections.Generic;
using System.Windows;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Siemens.Dalrilin.CPD.Common.Enums;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.CPD.SLD.Enums;
using Siemens.Dalrilin.CPD.SLD.UserDefinedLoad.ViewModels;
using Siemens.Dalrilin.CPD.SLD.ViewModels;

namespace Siemens.Dalrilin.CPD.SLD.Interfaces;

public interface ISldComponentCreator
{
    SldViewModelBase GetFeederComponent(FeederComponentType type, double left, double top, bool showProperties = false);

    /// <summary>
    /// Callers may omit crossSection, which then arrives as null, and numberOfPoles, which then
    /// defaults to Poles.OnePlusNeutral.
    /// </summary>
    SldViewModelBase GetCable(double left, double top, string? crossSection = null, bool showProperties = false,
        Poles numberOfPoles = Poles.OnePlusNeutral);

    SldViewModelBase GetWarningView(double left, double top, string message, string title,
        IconType iconType = IconType.InfoIcon);

    SldViewModelBase GetLoadFeederShortCircuitCurrent(double left, double top, bool showProperties);

    LoadFeederNameViewModel GetLoadFeederName(double left, double top);

    UserDefinedLoadBaseViewModel GetUserDefinedLoad(double left);

    SldViewModelBase GetStarter(double left, double top, StartType startType, bool showProperties = false);

    /// <summary>
    /// This method takes a sequence of device properties for a chain of contactors, while
    /// GetSingleContactor below takes exactly one.
    /// </summary>
    SldViewModelBase GetSeriesContactor(double left, double top, ICpdService cpdService, bool showProperties,
        IEnumerable<ICpdFeederDeviceProperties> deviceProperties);

    SldViewModelBase GetSingleContactor(double left, double top, ICpdService cpdService, bool showProperties,
        ICpdFeederDeviceProperties deviceProperties);

    SldViewModelBase GetSemiConductorFuse(double left, double top, ICpdService cpdService, bool showProperties,
        IFeederFuseDeviceProperties fuseProperties);

    /// <summary>
    /// Takes an already built load view model and returns a Point rather than a new view model.
    /// </summary>
    Point GetSecondConnectionPointForLoad(SldViewModelBase loadViewModel);
}
