/*
 * Role name constants with two lazily yielded lists. GetAll yields all seven roles in declared
 * order. GetUI yields six of them, leaving out LicMgr.
 */
namespace ValvoVex.Model;

public static class ApplicationRoles
{
    public const string Admin       = "isAdmin";
    public const string Reader      = "isReader";
    public const string Writer      = "isWriter";
    public const string Packager    = "isPackager";
    public const string Approver    = "isApprover";
    public const string LicMgr      = "isLicManager";
    public const string Auditor     = "isAuditor";

    /// <summary>
    /// This is an iterator, so each enumeration yields the constants afresh. Nothing is cached or
    /// shared between callers.
    /// </summary>
    public static IEnumerable<string> GetAll()
    {
        yield return Admin;
        yield return Reader;
        yield return Writer;
        yield return Packager;
        yield return Approver;
        yield return LicMgr;
        yield return Auditor;
    }

    /// <summary>
    /// Same order as GetAll, minus the LicMgr entry.
    /// </summary>
    public static IEnumerable<string> GetUI()
    {
        yield return Admin;
        yield return Reader;
        yield return Writer;
        yield return Packager;
        yield return Approver;
        yield return Auditor;
    }
}
