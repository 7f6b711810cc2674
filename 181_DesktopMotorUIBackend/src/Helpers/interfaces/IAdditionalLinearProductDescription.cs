// Additional product text of a linear motor axis, the IAdditionalProductDescription that 190's DependencyBuilder registers for linear axes.
namespace Desktop.Motor.UI.Backend.Helpers.interfaces
{
    public interface IAdditionalLinearProductDescription : IAdditionalProductDescription
    {
    }
}
