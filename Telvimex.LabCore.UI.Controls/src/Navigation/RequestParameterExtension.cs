using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Telvimex.LabCore.UI.Controls.Navigation
{
    /// <summary>
    /// Can be used to define a request parameter within a <see cref="NavigationRequestExtension"/>
    /// </summary>
    public class RequestParameterExtension : MarkupExtension
    {
        /// <summary>
        /// The request parameter extension property.
        /// </summary>
        private static readonly DependencyProperty RequestParameterExtensionProperty = DependencyProperty.RegisterAttached(
            "RequestParameterExtension",
            typeof(object),
            typeof(RequestParameterExtension),
            new PropertyMetadata(null));

        #region Fiels

        /// <summary>
        /// The request parameter.
        /// </summary>
        private readonly RequestParameter requestParameter = new RequestParameter();

        /// <summary>
        /// The request parameter value.
        /// </summary>
        private readonly RequestParameterValue requestParameterValue = new RequestParameterValue();

        /// <summary>
        /// The value binding.
        /// </summary>
        private readonly Binding valueBinding;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="RequestParameterExtension"/> class.
        /// </summary>
        public RequestParameterExtension()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RequestParameterExtension"/> class.
        /// </summary>
        /// <param name="valueBinding">
        /// The value binding.
        /// </param>
        public RequestParameterExtension(Binding valueBinding)
        {
            this.valueBinding = valueBinding;
        }

        /// <summary>
        /// Gets or sets the parameter name.
        /// </summary>
        public string ParameterName
        {
            get
            {
                return this.requestParameter.ParameterName;
            }

            set
            {
                this.requestParameter.ParameterName = value;
            }
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public object Value
        {
            get
            {
                return this.requestParameterValue.Value;
            }

            set
            {
                // The setter writes to requestParameter, while the getter reads
                // requestParameterValue, so Value read back does not return what was assigned.
                this.requestParameter.Value = value;
                this.PropertyChangedCallback(value);
            }
        }

        /// <summary>
        /// Gets or sets the parameter value.
        /// </summary>
        public RequestParameterValue ParameterValue { get; set; }

        #region methods

        /// <inheritdoc />
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            Guard.ArgumentIsNotNull(serviceProvider, () => serviceProvider);

            // A binding passed to the constructor is attached when the markup is evaluated, so it
            // resolves against the parameter object rather than against this extension.
            if (this.valueBinding != null)
            {
                BindingOperations.SetBinding(this.requestParameter, RequestParameterValue.ValueProperty, this.valueBinding);
            }

            var provideValueTarget = serviceProvider.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;
            if (provideValueTarget != null)
            {
                var dependencyObject = provideValueTarget.TargetObject as DependencyObject;

                if (dependencyObject != null)
                {
                    // Storing the extension on its target keeps it reachable from the element for
                    // as long as the element lives.
                    dependencyObject.SetValue(RequestParameterExtensionProperty, this);
                }
            }

            // The markup yields the RequestParameter itself, so NavigationRequestExtension can
            // listen to that object's ValueProperty.
            return this.requestParameter;
        }

        /// <summary>
        /// The property changed callback.
        /// </summary>
        /// <param name="newValue">
        /// The new value.
        /// </param>
        private void PropertyChangedCallback(object newValue)
        {
            this.requestParameter.Value = newValue;
        }

        #endregion

        /// <summary>
        /// Wraps a value which can be bound to using WPF's binding system.
        /// </summary>
        public class RequestParameterValue : DependencyObject
        {
            /// <summary>
            /// The value property.
            /// </summary>
            public static readonly DependencyProperty ValueProperty =
                DependencyProperty.Register("Value", typeof(object), typeof(RequestParameterValue), new PropertyMetadata(null));

            /// <summary>
            /// Gets or sets the value.
            /// </summary>
            public object Value
            {
                get
                {
                    return this.GetValue(ValueProperty);
                }

                set
                {
                    this.SetValue(ValueProperty, value);
                }
            }
        }
    }
}
