/*
 * Seven values naming unassign, delete, release, stage and retire actions.
 */
namespace ValvoVex.Variables.Enums;

public enum ConfirmType
{
    Unassign,
    Delete,
    Release,
    StageUp,
    StageDown,
    StageMax,
    Retire
}
