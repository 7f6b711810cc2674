// Stand-in for Prism's Microsoft.Practices.Prism.Mvvm.BindableBase, written from its callers:
// SetProperty stores a changed value and raises PropertyChanged; OnPropertyChanged raises it by name or expression.
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace Microsoft.Practices.Prism.Mvvm
{
    public abstract class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
            {
                return false;
            }
            storage = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        protected virtual bool SetProperty<T>(ref T storage, T value, Expression<Func<T>> propertyExpression)
        {
            return SetProperty(ref storage, value, PropertyName(propertyExpression));
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            OnPropertyChanged(PropertyName(propertyExpression));
        }

        internal static string PropertyName<T>(Expression<Func<T>> propertyExpression)
        {
            ArgumentNullException.ThrowIfNull(propertyExpression);
            // A static property passes this check, while Prism's
            // PropertySupport.ExtractPropertyName rejects it with an ArgumentException.
            if (propertyExpression.Body is MemberExpression { Member: System.Reflection.PropertyInfo property })
            {
                return property.Name;
            }
            throw new ArgumentException("The expression is not a property access.", nameof(propertyExpression));
        }
    }
}
