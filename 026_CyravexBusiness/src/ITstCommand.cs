/*
 * Command contract: Execute runs with a parameter; CanExecute checks first.
 */
namespace Cyravex.Business
{ 
  public interface ITstCommand
  {
    void Execute(object parameter);

    bool CanExecute(object parameter);
  }
}
