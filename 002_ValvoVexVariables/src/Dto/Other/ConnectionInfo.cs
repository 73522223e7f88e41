/*
 * Connection entry with captions for display. LastAccess defaults to its UTC creation time,
 * formatted for the current culture.
 */
using System.ComponentModel;

namespace ValvoVex.Variables.Dto.Other;

public class ConnectionInfo
{
    [DisplayName("Ip Address")]
    public string? IpAddress { get; set; }

    [DisplayName("Last Access")]
    public string LastAccess { get; init; } = DateTime.UtcNow.ToString();
}
