using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CPD.Product.CableDimensioningCalculation;
using System.Diagnostics;
using System.Linq;

namespace Siemens.Dalrilin.CPD.Product;

/// <summary>
/// Calculates whether the project is in a valid state in response to a change.
/// Shows a popup-message if the project state is invalid.
/// </summary>
public class ProjectValidationGraphListener : IChangeTrackingListener
{
    /// <summary>
    /// The validation service we use to check the project consistency
    /// </summary>
    private readonly IProjectValidator m_ProjectValidator;

    /// <summary>
    /// The text provider
    /// </summary>
    private readonly ITextProvider m_TextProvider;

    private readonly IPluginPopupService m_PopupService;

    private readonly AutoCableDimensioningCalculatorIec m_AutoCableDimensioningCalculatorIec;

    private readonly AutoCableDimensioningCalculatorUl m_AutoCableDimensioningCalculatorUl;

    /// <summary>
    /// Constructor to object which listens to changes and causes the application to switch to invalid stated depending on the validation results
    /// </summary>
    public ProjectValidationGraphListener(IProjectValidator projectValidator,
        ITextProvider textProvider,
        IPluginPopupService popupService,
        AutoCableDimensioningCalculatorIec autoCableDimensioningCalculatorIec,
        AutoCableDimensioningCalculatorUl autoCableDimensioningCalculatorUl)
    {
        m_ProjectValidator = projectValidator;
        m_TextProvider = textProvider;
        m_PopupService = popupService;
        m_AutoCableDimensioningCalculatorIec = autoCableDimensioningCalculatorIec;
        m_AutoCableDimensioningCalculatorUl = autoCableDimensioningCalculatorUl;
    }

    /// <summary>
    /// Callback whenever one of the listened object changes occur
    /// </summary>
    public void OnChange(GraphChangeSet changes)
    {
        // Validation runs only for state changes; all other change reasons are ignored.
        if (changes == null || changes.ChangeReason != GraphChangeReason.Change)
        {
            return;
        }

        var stopWatch = Stopwatch.StartNew();

        var result = m_ProjectValidator.ValidateProject();
        if (!result.IsOk)
        {
            var howToContinueText = m_TextProvider.GetText("CalculationResultChanged");

            // The popup answer decides the outcome: No only marks the feeders with warnings, while
            // Yes recalculates cables for both the IEC and UL feeders.
            m_PopupService.Show(new PopupDefinition
            {
                TitleTextId = "RecalculationNecessary",
                Content = howToContinueText,
                Buttons = PopupFooterButtons.Yes | PopupFooterButtons.No,
                NoCommand = new DelegateCommand(() =>
                {
                    m_ProjectValidator.SetWarningsToFeeders(result);
                }),
                YesCommand = new DelegateCommand(() =>
                {
                    // Only feeders with a differing cable result are recalculated; feeders with
                    // curve-data or hash problems are left untouched here.
                    m_AutoCableDimensioningCalculatorIec.CalculateFeeders(result.IecFeedersWithDifferentCableDimensioningResult.ToList());
                    m_AutoCableDimensioningCalculatorUl.CalculateFeeders(result.UlFeedersWithDifferentCableDimensioningResult.ToList());
                }),
            });
        }

        // The measured time covers validation and showing the popup, but not the button actions,
        // which run later.
        stopWatch.Stop();
        CPDLogger.Debug($"{nameof(ProjectValidationGraphListener)} took {stopWatch.Elapsed}");
    }
}
