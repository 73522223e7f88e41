/*
 * Job actions. None is 0, so an unset field reads None.
 */
namespace ValvoVex.Variables.Enums;

public enum JobAction
{
    None,
    Restart,
    Resume,
    Cancel
}
