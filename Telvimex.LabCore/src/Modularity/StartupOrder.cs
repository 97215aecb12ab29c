namespace Telvimex.LabCore.Modularity
{
    using System;

    /// <summary>
    /// Defines the <see cref="IActiveModule"/>'s <see cref="IActiveModule.StartupOrder"/>
    /// by <see cref="Major"/> and <see cref="Minor"/> order numbers.
    /// </summary>
    public sealed class StartupOrder
    {
        /// <summary>
        /// Gets the number for the first major startup order.
        /// </summary>
        /// <value>The first major startup order.</value>
        public static int InitialCommunicationMajorStartupOrder
        {
            // Lowest value, so these modules start first and shut down last.
            get { return 0; }
        }

        /// <summary>
        /// Gets the number the prerequisite check major startup order.
        /// </summary>
        public static int PrerequisiteCheckMajorStartupOrder
        {
            // Runs after the initial communication group and before the LabCore_InCore group.
            get { return 5; }
        }

        /// <summary>
        /// Gets the number for the LabCore_InCore modules startup order.
        /// </summary>
        /// <value>The LabCore_InCore modules startup order.</value>
        public static int LabCoreInCoreMajorStartupOrder
        {
            get { return 10; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StartupOrder"/> class.
        /// </summary>
        /// <param name="major">The major determines the startup order of modules.</param>
        /// <param name="minor">The minor determines the startup order of modules of the same major.</param>
        public StartupOrder(int major, int minor)
        {
            this.Major = major;
            this.Minor = minor;
        }

        /// <summary>
        /// Gets the major.
        /// </summary>
        /// <value>The major.</value>
        public int Major { get; private set; }

        /// <summary>
        /// Gets the minor.
        /// </summary>
        /// <value>The minor.</value>
        public int Minor { get; private set; }


        /// <summary>
        /// Equality compares values, so the manager's GroupBy treats separate instances with the
        /// same major and minor as one group.
        /// </summary>
        private bool Equals(StartupOrder other)
        {
            return this.Minor == other.Minor && this.Major == other.Major;
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
        /// <returns>
        /// <see langword="true"/> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <see langword="false"/>.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            return obj is StartupOrder && this.Equals((StartupOrder)obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode()
        {
            // Matches Equals: equal Major and Minor give the same hash. For example, (1, 2) gives
            // (2*397)^1 = 795.
            return (this.Minor * 397) ^ this.Major;
        }
    }
}
