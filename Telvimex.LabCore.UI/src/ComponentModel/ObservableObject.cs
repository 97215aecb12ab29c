using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Telvimex.LabCore.ComponentModel
{
    /// <summary>
    /// Base of objects that report property changes, named by string or by a member lambda
    /// (<c>OnPropertyChanged(() => this.Name)</c>).
    /// </summary>
    [Serializable]
    public abstract class ObservableObject : INotifyPropertyChanged
    {
        [field: NonSerialized]
        public virtual event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Gets the name of the property a lambda such as <c>() => this.Name</c> reads.</summary>
        protected static string GetPropertyName(LambdaExpression propertyExpression)
        {
            Guard.ArgumentIsNotNull(propertyExpression, () => propertyExpression);
            var body = propertyExpression.Body;
            var unary = body as UnaryExpression;
            if (unary != null)
            {
                body = unary.Operand;
            }
            return ((MemberExpression)body).Member.Name;
        }

        protected virtual void OnPropertyChanged<TProperty>(Expression<Func<TProperty>> propertyExpression)
        {
            OnPropertyChanged(GetPropertyName(propertyExpression));
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected void OnPropertyChanged(params string[] propertyNames)
        {
            Guard.ArgumentIsNotNull(propertyNames, () => propertyNames);
            foreach (var propertyName in propertyNames)
            {
                OnPropertyChanged(propertyName);
            }
        }

        /// <summary>Sets a backing field and raises the change when the value differs.</summary>
        protected bool SetProperty<TProperty>(ref TProperty field, TProperty value, Expression<Func<TProperty>> propertyExpression)
        {
            if (Equals(field, value))
            {
                return false;
            }
            field = value;
            OnPropertyChanged(propertyExpression);
            return true;
        }
    }
}
