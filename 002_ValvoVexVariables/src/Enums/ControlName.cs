/*
 * Names twelve tabs and components. Values follow declaration order from 0, so reordering
 * renumbers them.
 */
namespace ValvoVex.Variables.Enums;

public enum ControlName
{
    VariableTab,
    RevisionComponent,
    SecretTab,
    MemberComponent,
    MemberOfComponent,
    SWTargetComponent,
    SWAssignmentComponent,
    SWInstallationOrderComponent,
    JobComponent, 
    DeploymentComponent,
    DetailsComponent,
    ContentComponent
}
