using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;

/// <summary>
/// Access to the vendor reliability databases: the built-in one plus any selected by file name.
/// </summary>
public interface IVdmaCollection : IEnumerable<IVdma>
{
    /// <summary>
    /// Retrieves the database instance shipped with the calculation program.
    /// </summary>
    IVdma BuiltIn { get; }

    /// <summary>
    /// Reloads VDMA data files.
    /// </summary>
    /// <remarks>
    /// This method only has an effect if live editing is enabled.
    /// Otherwise, it is a no-op.
    /// </remarks>
    void Reload()
    { }

    /// <summary>
    /// Returns whether an available SIEMENS VDMA database contains any required data for the product (source: database).
    /// </summary>
    /// <param name="mlfb">The part number of the product.</param>
    /// <returns>Whether SIEMENS VDMA database contains any required data for the product (source: database).</returns>
    bool HasUseCaseFor(string mlfb)
    {
        // By default only the built-in database is asked, whatever other databases exist.
        return BuiltIn.HasUseCaseFor(mlfb);
    }

    /// <summary>
    /// Determines whether or not the specified group level matches a product's use case.
    /// </summary>
    /// <param name="mlfb">The part number of the product.</param>
    /// <returns>Whether or not the part number matches a product's use case.</returns>
    bool IsDetectionGroup(string mlfb)
    {
        // True when at least one use case for the part number is of detection type.
        return GetUseCases(mlfb, SubsystemType.Detection).Any();
    }

    /// <summary>
    /// Determines whether or not the specified group level matches a product's use case.
    /// </summary>
    /// <param name="mlfb">The part number of the product.</param>
    /// <returns>Whether or not the part number matches a product's use case.</returns>
    bool IsEvaluationGroup(string mlfb)
    {
        // True when at least one use case for the part number is of evaluation type.
        return GetUseCases(mlfb, SubsystemType.Evaluation).Any();
    }

    /// <summary>
    /// Determines whether or not the specified group level matches a product's use case.
    /// </summary>
    /// <param name="mlfb">The part number of the product.</param>
    /// <returns>Whether or not the part number matches a product's use case.</returns>
    bool IsReactionGroup(string mlfb)
    {
        // True when at least one use case for the part number is of reaction type.
        return GetUseCases(mlfb, SubsystemType.Reaction).Any();
    }

    /// <summary>
    /// Searches for a use case by product (part number) and subsystem.
    /// </summary>
    /// <param name="mlfb">The part number of the product.</param>
    /// <param name="subSystem">The part number's subsystem type.</param>
    /// <param name="dbFileName">Database filename</param>
    /// <returns>A use case that matches the provided product and subsystem type; <c>null</c> if no matching use case is found.</returns>
    UseCase GetUseCase(string mlfb, SubsystemType subSystem, string dbFileName)
    {
        // Matches the stored part number text exactly, without wildcard handling; the first use
        // case of the right type wins.
        return GetVdma(dbFileName).UseCases.FirstOrDefault(x => x.PartNumber == mlfb && MatchesSubSystem(x, subSystem));
    }

    /// <summary>
    /// Returns whether a <paramref name="useCase"/> is a use case of group type.
    /// </summary>
    private static bool MatchesSubSystem(UseCase useCase, SubsystemType subSystem)
    {
        // A use case may serve several subsystem types; matching any one flag is enough.
        return (useCase.IsDetection && subSystem == SubsystemType.Detection)
               || (useCase.IsEvaluation && subSystem == SubsystemType.Evaluation)
               || (useCase.IsReaction && subSystem == SubsystemType.Reaction);
    }

    /// <summary>
    /// Searches for a use case in all use cases of the passed group and its respective VDMA.
    /// </summary>
    /// <param name="group">The group.</param>
    /// <param name="dbFileName">The database file name of the <paramref name="group"/>.</param>
    UseCase GetUseCase(Group group, string dbFileName);

    /// <summary>
    /// Searches for all use cases that match a part number for a given subsystem.
    /// Provides also information of its VDMA.
    /// </summary>
    /// <param name="mlfb">The part number of the product.</param>
    /// <param name="subsystemType">The subsystem type of the group.</param>
    /// <returns>IEnumerable of UseCase objects that match the part number.</returns>
    IEnumerable<UseCase> GetUseCases(string mlfb, SubsystemType subsystemType);

    /// <summary>
    /// Returns the localized version of the text belonging to the provided text key with respect to the current language.
    /// If the current language does not provide a translation, it falls back to the English translation if available.
    /// </summary>
    /// <param name="textKey">The text key of the translation.</param>
    /// <param name="dbFileName">The database file name of the texts to search in.</param>
    /// <param name="culture">The culture info to use for localization.</param>
    /// <returns>The translated text.</returns>
    string LocalizeText(string textKey, string dbFileName, CultureInfo culture);

    /// <summary>
    /// Resolves a database by file name; callers above use the result without a null check.
    /// </summary>
    IVdma GetVdma(string dbFileName);

    VdmaInfo GetInfo(string dbFileName);
}
