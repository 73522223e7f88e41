namespace ValvoVex.Variables.Exceptions;

/// <summary>
/// Thrown when an entity cannot be found.
/// </summary>
public class EntityNotFoundException : EntityException
{
    /// <summary>
    /// Thrown when entity couldn't be get from API or wasn't found in the database
    /// </summary>
    public EntityNotFoundException(string message) : base(message) { }
    /// <summary>
    /// Thrown when entity couldn't be get from API or wasn't found in the database
    /// </summary>
    public EntityNotFoundException(string message, Exception innerException) : base(message, innerException) { }
}

/// <summary>
/// Base for errors about tree structure.
/// </summary>
public class HierarchyException : EntityException
{
    public HierarchyException(string message) : base(message) { }
    public HierarchyException(string message, Exception innerException) : base(message, innerException) { }
}

/// <summary>
/// Thrown for errors that concern variables.
/// </summary>
public class VariableException : EntityException
{
    public VariableException(string message) : base(message) { }
    public VariableException(string message, Exception innerException) : base(message, innerException) { }
}

/// <summary>
/// A HierarchyException for duplicates, so handlers catching HierarchyException also receive it.
/// </summary>
public class HierarchyDuplicateException : HierarchyException
{
    public HierarchyDuplicateException(string message) : base(message) { }
    public HierarchyDuplicateException(string message, Exception innerException) : base(message, innerException) { }
}
