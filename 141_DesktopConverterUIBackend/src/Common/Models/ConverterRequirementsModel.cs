/*
 * Requirements model that pairs the inherited status flags with the UI form of the converter
 * application requirements, both fixed at construction.
 */
namespace Desktop.Converter.UI.Backend.Common.Models;

public class ConverterRequirementsModel : BaseRequirementsModel
{
    public ConverterApplicationRequirementsUI ConverterApplicationRequirements { get; }

    public ConverterRequirementsModel(bool requirementsAvailable, bool pending, bool errorOccurred, bool baseTypeSelected, ConverterApplicationRequirementsUI converterApplicationRequirements) : base(requirementsAvailable,
        pending, errorOccurred, baseTypeSelected)
    {
        ConverterApplicationRequirements = converterApplicationRequirements;
    }
}
