/*
 * Exposes the results of laying out one diagram section: its components, their connections,
 * separation, width and canvas height.
 */
using System.Collections.Generic;
using Siemens.Dalrilin.CPD.SLD.ViewModels;

namespace Siemens.Dalrilin.CPD.SLD.Interfaces;

public interface ISldComponentStrategy
{
    IList<SldViewModelBase> Components { get; }
    IList<ConnectionViewModel> Connections { get; }   
    double Width { get; }
    SeparationViewModel SeparationViewModel { get; }
    double CanvasHeight { get; }
}
