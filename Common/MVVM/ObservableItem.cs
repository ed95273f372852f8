/*
 * Base for view models that raise PropertyChanged with the name taken from a lambda such as () =>
 * Title.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Common.MVVM
{
    public abstract class ObservableItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            // The cast throws when the lambda body is not a plain member access, such as () => a +
            // b.
            var name = ((MemberExpression) property.Body).Member.Name;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
