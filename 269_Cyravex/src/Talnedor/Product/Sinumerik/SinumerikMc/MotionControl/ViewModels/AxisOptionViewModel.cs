/*
 * Extends the integer axis option view model with a heading and a value text that appear only when
 * the option's value is provided externally. All three properties are computed once at
 * construction, so later changes to the option are not reflected.
 */
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Model;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Structure.Options;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.ViewModels
{
    class AxisOptionViewModel(
        AxisOption option,
        IUpdateHandler updateHandler,
        AxesModelMc model,
        ILocalizationService localizationService)
        : McIntegerOptionViewModel(option, updateHandler, model)
    {
        public string AdditionalAxesHeading { get; } = option.ValueProvidedExternally
            ? localizationService.GetProgramText("Sinumerik.MotionControl.AdditionalAxes")?.Text
            : null;

        public bool HasValueInformation { get; } = option.ValueProvidedExternally;

        /// <summary>
        /// For ConnectedAxisCount 2 this yields the localized text, a space and 2. If the text is
        /// missing, the null concatenates as empty, giving " 2".
        /// </summary>
        public string ValueInformation { get; } = option.ValueProvidedExternally
            ? localizationService.GetProgramText("Sinumerik.MotionControl.AssignedAxes")?.Text
              + " " + option.ConnectedAxisCount
            : null;
    }
}
