/*
 * Attribute for an enum field that stores the ControlName values passed to it; at most one per
 * field.
 */
namespace ValvoVex.Variables.Enums;

[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
public class ControlVisibleAttribute : Attribute
{
    public ControlVisibleAttribute(params ControlName[] tabs)
    {
        Tabs = tabs;
    }

    public ControlName[] Tabs { get; }
}
