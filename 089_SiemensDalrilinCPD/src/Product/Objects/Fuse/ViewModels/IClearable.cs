/*
 * Lets a filter be reset by calling Clear or through ClearFilterCommand.
 */
using System.Windows.Input;

namespace Siemens.Dalrilin.CPD.Product.Objects.Fuse.ViewModels
{
    public interface IClearable
    {
        public ICommand ClearFilterCommand { get; }

        public void Clear();
    }
}
