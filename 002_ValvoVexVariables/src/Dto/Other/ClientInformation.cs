/*
 * Holds a client's identity values, key pair and remote address, with value equality based only on
 * the two UUIDs, the hash and the public key. Client, the private key, RemoteIP and Id play no
 * part in Equals or GetHashCode, so instances that differ only there compare equal and hash alike.
 */
using System.Net;
using System.Security;

namespace ValvoVex.Variables.Dto.Other;

public class ClientInformation : IClientInformation, IEquatable<ClientInformation>
{
    public string Client { get; set; }
    public string ClientUUID2 { get; set; }
    public string ClientHash { get; set; }
    public string ClientPublicKey { get; set; }
    public SecureString ClientPrivateKey { get; set; }
    public string ClientUUID { get; set; }
    public IPAddress RemoteIP { get; set; }
    public int? Id { get; set; }

    public override bool Equals(object? obj)
    {
        return Equals(obj as ClientInformation);
    }

    public bool Equals(ClientInformation? other)
    {
        // String == compares by value, and a field that is null on both sides counts as equal.
        return other is not null &&
               this.ClientUUID2 == other.ClientUUID2 &&
               this.ClientUUID == other.ClientUUID &&
               this.ClientHash == other.ClientHash &&
               this.ClientPublicKey == other.ClientPublicKey;
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(ClientUUID2, ClientUUID, ClientHash, ClientPublicKey);
    }

    public static bool operator ==(ClientInformation? left, ClientInformation? right)
    {
        // The default comparer returns true for two nulls and false for one null, and otherwise
        // calls Equals(ClientInformation).
        return EqualityComparer<ClientInformation>.Default.Equals(left, right);
    }

    public static bool operator !=(ClientInformation? left, ClientInformation? right)
    {
        return !(left == right);
    }
}
