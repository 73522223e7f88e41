/*
 * A generic key and value pair whose members can both be reassigned after creation.
 */
namespace ValvoVex.Contract;

public interface IEditableKeyValuePair<K, V>
{
    K Key { get; set; }
    V Value { get; set; }
}
