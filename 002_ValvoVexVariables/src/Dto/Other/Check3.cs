using System.ComponentModel;
using System.Net;
using System.Security;
using ValvoVex.Contract;
using Newtonsoft.Json;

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

    /// <summary>
    /// Identity is the two UUIDs, hash and public key; Client, RemoteIP, Id and the private key
    /// take no part, so records differing only there are equal.
    /// </summary>
    public bool Equals(ClientInformation? other)
    {
        return other is not null &&
               this.ClientUUID2 == other.ClientUUID2 &&
               this.ClientUUID == other.ClientUUID &&
               this.ClientHash == other.ClientHash &&
               this.ClientPublicKey == other.ClientPublicKey;
    }

    /// <summary>
    /// Hashes the same four fields Equals compares, keeping equal instances in the same hash
    /// bucket.
    /// </summary>
    public override int GetHashCode()
    {
        return HashCode.Combine(ClientUUID2, ClientUUID, ClientHash, ClientPublicKey);
    }

    public static bool operator ==(ClientInformation? left, ClientInformation? right)
    {
        // The default comparer handles null on either side, so two nulls compare equal.
        return EqualityComparer<ClientInformation>.Default.Equals(left, right);
    }

    public static bool operator !=(ClientInformation? left, ClientInformation? right)
    {
        return !(left == right);
    }
}

public class ConnectionInfo
{
    [DisplayName("Ip Address")]
    public string? IpAddress { get; set; }

    [DisplayName("Last Access")]
    public string LastAccess { get; init; } = DateTime.UtcNow.ToString();
}

public class ConfigurationItem : IEditableKeyValuePair<string, string>
{
    public string Key { get; set; } = string.Empty;

    public string Value { get; set; } = string.Empty;

    public override string ToString()
    {
        return Key;
    }

    public static List<ConfigurationItem> FromString(string configurationstring)
    {
        // Blank input, malformed JSON or a JSON null all yield an empty list instead of throwing;
        // other exception types are not caught.
        if (!string.IsNullOrWhiteSpace(configurationstring))
        {
            try
            {
                return JsonConvert.DeserializeObject<List<ConfigurationItem>>(configurationstring) ?? new List<ConfigurationItem>();
            }
            catch (JsonException)
            {
            }
        }
        return new List<ConfigurationItem>();
    }

    /// <summary>
    /// Produces the JSON list form that FromString reads back.
    /// </summary>
    public static string ToString(List<ConfigurationItem> items)
    {
        return JsonConvert.SerializeObject(items);
    }
}

public class UserInformation
{
    public string? UserName { get; set; }
    public string? UserDomain { get; set; }
    public string? UserUuid { get; set; }
    public string? UserHash { get; set; }
    public int? Id { get; set; }
}
