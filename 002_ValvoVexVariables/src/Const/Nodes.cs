/*
 * Collects fixed node names as compile-time constants, so code that finds or creates nodes by name
 * shares one spelling. Because they are const, each value is copied into calling assemblies at
 * compile time, so a changed value needs those assemblies rebuilt.
 */
namespace ValvoVex.Variables.Const;

public static class Nodes
{
    public const string ORGNODE = "Organization";
    public const string DEMOCUST = "Demo Customer";
    public const string DEMOOU = "demo.customer.com";
    public const string COMPUTEROU = "Computer";
    public const string CLIENTSOU = "Clients";
    public const string SERVEROU = "Server";
    public const string UNKNOWNCOMP = "Unknown Computers";
    public const string UNKNOWNUSER = "Unknown Users";
    public const string EVERYONE = "Everyone";
    public const string GLOBALSWREPO = "Global SW Repo";
    public const string POLICIES = "Policies";
    public const string STDPOLICY = "Standard Policy";
    public const string DEMOSW1 = "Software Package 1";
    public const string DEMOSW2 = "Software Package 2";
    public const string CLIENT1 = "Client 1";
    public const string CLIENT2 = "Client 2";
    /// <summary>
    /// Same text as Cache.TAGSKEY, but the two are separate constants, so changing one leaves the
    /// other unchanged.
    /// </summary>
    public const string TAGCONTAINER = "Tags";
}
