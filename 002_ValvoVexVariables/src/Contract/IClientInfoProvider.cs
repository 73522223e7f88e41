using System;

namespace ValvoVex.Variables.Contract;

/// <summary>
/// Supplies the identity and key material a client reports to the server.
/// </summary>
public interface IClientInfoProvider
{
    (byte[] privateKey, byte[] publicKey) CreateOrGetKeyPair();
    string GetClientIPAddress();
    string GetClientMACAddress();
    string GetClientName();
    string GetSMBiosGUID();
    string GetUserDomain();
    string GetUserName();

    /// <summary>
    /// Try to retrieve the UUID from MachineGUID registry - path HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Cryptography, key MachineGuid.
    /// If no access or no value, a new Guid is created and saved to registry.
    /// </summary>
    /// <remarks>
    /// Note: The MachineGuid holds the MachineGuid for machines running a Windows client that is RTM or greater.
    /// Changing this value is not supported and could lead to unpredictable results.
    /// </remarks>
    /// <returns>Lower case Guid formated string.</returns>
    string CreateOrGetClientGUID();
}
