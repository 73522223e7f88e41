namespace ValvoVex.Variables.Contract;

/// <summary>
/// A stored secret definition: the addable fields with the id the server gave it.
/// </summary>
public interface ISecret : ISecretAddable, ValvoVex.Contract.IEntity
{
}
