namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;

// Fact that represents the selected memory card MLFB of a controller
internal class SelectedMemoryCardMlfbFact : MlfbFactBase
{
}
