// Stand-in for Prism's Microsoft.Practices.Prism.ViewModel.NotificationObject, written from its callers:
// RaisePropertyChanged raises PropertyChanged by name(s) or property expression.
using System.ComponentModel;
using System.Linq.Expressions;
using Microsoft.Practices.Prism.Mvvm;

namespace Microsoft.Practices.Prism.ViewModel
{
    public abstract class NotificationObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void RaisePropertyChanged(params string[] propertyNames)
        {
            // A null array gives a NullReferenceException here; Prism's NotificationObject throws
            // ArgumentNullException for it.
            foreach (var name in propertyNames)
            {
                RaisePropertyChanged(name);
            }
        }

        protected void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            RaisePropertyChanged(BindableBase.PropertyName(propertyExpression));
        }
    }
}
