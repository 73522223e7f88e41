/*
 * Secret kinds, which Newtonsoft serializes as their names rather than integers.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ValvoVex.Variables.Enums;

[JsonConverter(typeof(StringEnumConverter))]
public enum SecretType
{
    EncryptedString,
    Credential,
    SSHKey,
    Certificate,
    Cyberark,
    Hashicorp
}
