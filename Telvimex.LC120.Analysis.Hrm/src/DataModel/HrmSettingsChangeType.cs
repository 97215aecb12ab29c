/*
 * Names which part of the HRM settings changed; ResultTablePresenter sends RemovedStateChanged
 * after it flags rows as removed.
 */
namespace Telvimex.LC120.Analysis.Hrm.DataModel
{
    public enum HrmSettingsChangeType
    {
        SetToDefault,
        Updated,
        ShiftTypeChanged,
        ReferenceSamplesUpdated,
        ManualShiftValueChanged,
        MeltingRegionsChanged,
        PositiveThresholdChanged,
        RemovedStateChanged,
        GroupsRenamed,
        NormalizationModeChanged,
    }
}
