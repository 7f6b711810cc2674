using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Common;

/// <summary>
/// Provides "Disclaimer" headline and text. Can be shown with a message box
/// </summary>
public interface IDisclaimerService
{
    /// <summary>
    /// Reports whether the IEC disclaimer has already been shown; the UL one is tracked separately.
    /// </summary>
    bool WasDisclaimerShownIec { get; }

    bool WasDisclaimerShownUl { get; }

    string GetDisclaimerHeadline();

    /// <summary>
    /// Returns both the text and headline for the disclaimer as a DisclaimerInfo object
    /// </summary>
    DisclaimerInfo GetDisclaimerInfo();

    /// <summary>
    /// Gets the disclaimer text for the IEC standard
    /// </summary>
    string GetDisclaimerTextIec();

    /// <summary>
    /// Gets the disclaimer text for the UL standard.
    /// </summary>
    string GetDisclaimerTextUl();

    /// <summary>
    /// Returns true if the LoadType has to be marked as technology preview
    /// </summary>
    bool IsLoadTypeTechPreview(CpdElectricalLoadType loadType);

    /// <summary>
    /// Asks the user to accept a beta feature; the key identifies the feature whose acceptance is
    /// being asked for.
    /// </summary>
    bool PromptForBetaAcceptance(string betaFeatureKey, string betaFeatureText);

    /// <summary>
    /// Shows a message box to ask for acceptance of a technical preview feature
    /// </summary>
    /// <returns>True if Acceptisconfirmed, False if RejectIsConfirmed</returns>
    bool PromptForTechnicalPreviewAcceptance(string previewFeatureKey, string technicalPreviewFeatureText);

    /// <summary>
    /// Shows a message box to ask for acceptance of the IEC disclaimer
    /// </summary>
    void ShowDisclaimerForIec();

    /// <summary>
    /// Shows a message box to ask for acceptance of the UL disclaimer
    /// </summary>
    void ShowDisclaimerForUl();
}
