/*
 * Mutable client identity: name, hash, two UUIDs, public key, remote IP and an optional id. Only
 * RemoteIP is non-nullable.
 */
using System.Net;

namespace ValvoVex.Variables.Dto.Other
{
    public interface IClientInformation
    {
        string? Client { get; set; }
        string? ClientHash { get; set; }
        string? ClientUUID { get; set; }
        string? ClientUUID2 { get; set; }
        string? ClientPublicKey { get; set; }
        IPAddress RemoteIP { get; set; }
        int? Id { get; set; }
    }
}
