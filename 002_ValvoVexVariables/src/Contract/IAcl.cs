/*
 * Named entity that adds a single read-only flag, CanReadSecretString.
 */
namespace ValvoVex.Variables.Contract;

public interface IAcl : ValvoVex.Contract.INamedEntity
{
    bool CanReadSecretString { get; }
}
