/*
 * Plain record of a user's identity. Every field is optional and stays null until it is set.
 */
namespace ValvoVex.Variables.Dto.Other;

public class UserInformation
{
    public string? UserName { get; set; }
    public string? UserDomain { get; set; }
    public string? UserUuid { get; set; }
    public string? UserHash { get; set; }
    public int? Id { get; set; }
}
