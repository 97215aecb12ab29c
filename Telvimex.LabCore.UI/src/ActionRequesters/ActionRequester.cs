using System.Windows;

namespace Telvimex.LabCore.UI.ActionRequesters
{
    /// <summary>What asked for an action (a control, a hotspot); the element it stands on, if any.</summary>
    public abstract class ActionRequester
    {
        /// <summary>An action whose requester is not known.</summary>
        public static readonly ActionRequester Unknown = new UnknownActionRequester();

        public abstract FrameworkElement Target { get; }

        private sealed class UnknownActionRequester : ActionRequester
        {
            public override FrameworkElement Target
            {
                get { return null; }
            }
        }
    }
}

namespace Telvimex.LabCore.UI.Navigation
{
    using Telvimex.LabCore.UI.ActionRequesters;
    using Telvimex.LabCore.UI.Parameterization;

    /// <summary>How a panel is shown when its content is presented.</summary>
    public enum ScreenMode
    {
        Normal = 0,
        Collapsed = 1,
        Maximized = 2
    }

    /// <summary>Parameters with a meaning of their own to the shell, kept under fixed names.</summary>
    public sealed class WellKnownParameters
    {
        public const string ActionRequesterName = "WellKnown_ActionRequester";
        public const string ScreenModeName = "WellKnown_ScreenMode";
        public const string ModelName = "WellKnown_Model";

        private readonly ParameterCollection parameters;

        internal WellKnownParameters(ParameterCollection parameters)
        {
            this.parameters = parameters;
        }

        public ActionRequester ActionRequester
        {
            get { return parameters.GetValueOrDefault<ActionRequester>(ActionRequesterName); }
            set { parameters.Set(ActionRequesterName, value); }
        }

        public ScreenMode ScreenMode
        {
            get { return parameters.GetValueOrDefault<ScreenMode>(ScreenModeName); }
            set { parameters.Set(ScreenModeName, value); }
        }

        public object Model
        {
            get { return parameters.GetValueOrDefault<object>(ModelName); }
        }

        public void SetModel(object model)
        {
            parameters.Set(ModelName, model);
        }
    }

    public static class WellKnownParameterExtensions
    {
        public static WellKnownParameters WellKnown(this ParameterCollection parameters)
        {
            Guard.ArgumentIsNotNull(parameters, () => parameters);
            return new WellKnownParameters(parameters);
        }
    }
}
