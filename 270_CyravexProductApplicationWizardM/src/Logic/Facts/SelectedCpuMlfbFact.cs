namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;

// Fact that represents the selected Cpu MLFB of a controller
internal class SelectedCpuMlfbFact : MlfbFactBase
{
}
