namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;

// Fact that represents a Cpu MLFB that can currently
// be selected. There might be multiple of
// these facts at any given time, where each of them represents
// one selectable option.
internal class AvailableCpuMlfbFact : MlfbFactBase
{
    /// <summary>
    /// Sorting orders the options; identity comes from controller id and MLFB in the base class.
    /// </summary>
    public int Sorting { get; set; }
}
