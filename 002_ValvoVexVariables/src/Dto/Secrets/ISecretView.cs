/*
 * Combines secret data, its assignment and a named entity, adding display names and a modified
 * time.
 */
using System;

namespace ValvoVex.Variables.Dto.Secrets;

public interface ISecretView : ISecretData, Contract.ISecretAssignment, ValvoVex.Contract.INamedEntity
{
    string SecretName { get; }
    string HierarchyName { get; }
    string? Description { get; }
    DateTime? Modified { get; }
}
