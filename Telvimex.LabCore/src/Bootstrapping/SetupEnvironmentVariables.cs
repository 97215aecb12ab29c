/*
 * Sets process environment variables: first a fixed set of defaults, then the variables listed in
 * the configuration's LabCoreSection. Each assignment is appended to a shared text buffer that
 * SetEnvironmentVariables writes as one Info trace and then clears, so defaults set earlier appear
 * in the same trace entry. Values go through Environment.SetEnvironmentVariable and so affect only
 * the current process.
 */
namespace Telvimex.LabCore.Bootstrapping
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using Telvimex.LabCore.Collections;
    using Telvimex.LabCore.Configuration;
    using Telvimex.LabCore.Configuration.Sources;
    using Telvimex.LabCore.IO;
    using Telvimex.LabCore.Tracing;
    using EnumerableExtensions = Microsoft.Practices.ObjectBuilder2.EnumerableExtensions;

    public class SetupEnvironmentVariables
    {
        readonly StringBuilder traces = new StringBuilder();
        /// <summary>
        /// Refilled on each SetEnvironmentVariables call; clearing it first keeps a second call
        /// from applying the previous configuration's variables again.
        /// </summary>
        readonly VariableCollection variables = new VariableCollection();

        public virtual void SetEnvironmentVariables(IConfigurationSource configuration)
        {
            Guard.ArgumentIsNotNull(configuration, () => configuration);

            this.variables.Clear();

            var labCoreSection = configuration.GetSection<LabCoreSection>();
            if(!ReferenceEquals(labCoreSection, null))
            {
                // With no LabCoreSection nothing is set, but the buffered trace is still written
                // and cleared.
                this.variables.AddRange(labCoreSection.Variables);
            }

            EnumerableExtensions.ForEach(this.variables, variable =>
                                   {
                                       this.SetEnvironmentVariable( variable.Name,variable.Value);
                                   });

            Tracer.Create(GetType()).Info(this.traces.ToString());
            this.traces.Clear();
        }

        public virtual void SetDefaultEnvironmentVariables()
        {
            this.traces.AppendLine("Initializing environment variables");

            // The order matters. Later values expand %AppId%, %TelvimexProgram%, %TelvimexData%
            // and %ApplicationData%, which are set just above in this process. An undefined name
            // is left as literal %Name% text.
            this.SetEnvironmentVariable("CurrentDirectory", Directory.GetCurrentDirectory());
            this.SetEnvironmentVariable("ExecutableDirectory", AppDomain.CurrentDomain.BaseDirectory);
            this.SetEnvironmentVariable("AppId", "Comit");
            // %ProgramFiles% and %ProgramData% are standard Windows variables taken from the
            // current environment. If configuration later redefines AppId, ApplicationProgram and
            // ApplicationData keep the value expanded here.
            this.SetEnvironmentVariable("TelvimexProgram", System.Environment.ExpandEnvironmentVariables("%ProgramFiles%\\Telvimex Diagnostics"));
            this.SetEnvironmentVariable("TelvimexData", System.Environment.ExpandEnvironmentVariables("%ProgramData%\\Telvimex Diagnostics"));
            this.SetEnvironmentVariable("ApplicationProgram", System.Environment.ExpandEnvironmentVariables("%TelvimexProgram%\\%AppId%"));
            this.SetEnvironmentVariable("ApplicationData", System.Environment.ExpandEnvironmentVariables("%TelvimexData%\\%AppId%"));
            this.SetEnvironmentVariable("ApplicationUserData", System.Environment.ExpandEnvironmentVariables("%Public%\\Documents"));
            this.SetEnvironmentVariable("ApplicationLogs", System.Environment.ExpandEnvironmentVariables("%ApplicationData%\\Logs"));
        }

        void SetEnvironmentVariable(String variable, String value)
        {
            // Invariant culture keeps the trace line format the same whatever the current culture.
            this.traces.AppendLine(String.Format(CultureInfo.InvariantCulture, "'{0}'='{1}'", variable, value));
            System.Environment.SetEnvironmentVariable(variable, value);
        }
    }
}
