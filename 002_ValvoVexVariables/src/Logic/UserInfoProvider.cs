/*
 * Returns the current user's name, domain and an identifier string, taken from the Windows
 * identity or, on Linux, from the environment; other platforms throw.
 */
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace ValvoVex.Variables.Logic;

public static class UserInfoProvider
{
    /// <summary>
    /// Returns current user info
    /// </summary>
    /// <returns>Tuple of UserName, UserDomain, UserGuid</returns>
    /// <exception cref="PlatformNotSupportedException"></exception>
    public static (string UserName, string UserDomain, string UserGuid) GetUserInfo()
    {
        if (OperatingSystem.IsWindows())
        {
            using var windowsIdentity = WindowsIdentity.GetCurrent();
            var nameParts = windowsIdentity.Name.Split('\\');
            var domain = nameParts[0];

            return (nameParts[1], domain, windowsIdentity.User!.Value);
        }
        
        if (OperatingSystem.IsLinux())
        {
            // The domain is fixed text, and the identifier is a new random GUID on every call.
            return (Environment.UserName, "LinuxDomain", Guid.NewGuid().ToString());
        }

        throw new PlatformNotSupportedException("Operating System not supported.");
    }
}
