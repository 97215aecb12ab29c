namespace Telvimex.LabCore.Activities
{
    /// <summary>
    /// Defines a set of options for sub activity status handling.
    /// </summary>
    public enum SubActivityStatusHandling
    {
        /// <summary>
        /// The status of the sub activity is mirrored on the parent branch; eg executing is mirrored up to the parent branch
        /// and cancelling and cancelled is mirrored down to the subranches.
        /// </summary>
        MirrorStatusOnParentBranch,

        /// <summary>
        /// The cancelling status of the workflow is only mirrored on the child activity but not vice versa.
        /// </summary>
        OnlyCancelSubActivityExecution
    }
}
