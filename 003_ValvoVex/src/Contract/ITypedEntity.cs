/*
 * A named entity whose Type property is limited to an enum type.
 */
using System;

namespace ValvoVex.Contract;

public interface ITypedEntity<T> : INamedEntity where T : Enum
{
    public T Type { get; }
}
