using System.Collections.Generic;
using System.Globalization;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;

/// <summary>
/// Parsed manufacturer data file holding component use cases and translations; the built-in file is
/// flagged through IsBuiltIn.
/// </summary>
public interface IVdma
{
    /// <summary>
    /// The info aka the header of the VDMA file/in the customer assistant
    /// </summary>
    VdmaInfo Info { get; }

    /// <summary>
    /// Marks, if this is the built-in-VDMA from the company
    /// </summary>
    bool IsBuiltIn { get; }

    /// <summary>
    /// List of all use cases
    /// </summary>
    IReadOnlyList<UseCase> UseCases { get; }

    /// <summary>
    /// Gets a use case based on its group
    /// </summary>
    UseCase? GetUseCase(Group group);

    /// <summary>
    /// Gets use cases that are best match on a given MLFB (compatibility) and an assumed subsystem
    /// </summary>
    IEnumerable<UseCase> GetBestMatchUseCases(string mlfb, SubsystemType subsystemType);

    /// <summary>
    /// Checks, if there is a use case for the given MLFB/order number
    /// </summary>
    bool HasUseCaseFor(string mlfb);

    /// <summary>
    /// Returns the localized text of the up and down translation key, if available, for the given culture. If not available, English will be chosen.
    /// </summary>
    string LocalizeText(string textKey, CultureInfo culture);
}
