/*
 * Base exception for entity errors; the not-found, hierarchy, variable and duplicate exceptions
 * derive from it.
 */
namespace ValvoVex.Variables.Exceptions;

public class EntityException : Exception
{
    public EntityException(string message) : base(message) { }
    public EntityException(string message, Exception innerException) : base(message, innerException) { }
}
