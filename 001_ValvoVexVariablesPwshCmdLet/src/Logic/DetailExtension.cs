/*
 * Flattens detail records into a PowerShell Hashtable of Name to Value, either from any detail
 * sequence or from a node response's Details list.
 */
using System.Collections;
using System.Collections.Generic;
using ValvoVex.Variables.Contract;
using ValvoVex.Variables.Dto.Hierarchy;

namespace ValvoVex.Variables.Pwsh.Logic
{
    /// <summary>
    /// Turns details into a hashtable of Name to Value for PowerShell.
    /// </summary>
    public static class DetailExtension
    {
        public static Hashtable DetailsToHashTable(this IEnumerable<IDetail> details)
        {
            var _table = new Hashtable();
            foreach (var _detail in details)
            {
                // Assigning through the indexer means a repeated Name does not throw: the last one
                // wins, so OS=A then OS=B leaves OS=B.
                _table[_detail.Name] = _detail.Value;
            }
            return _table;
        }

        public static Hashtable DetailsToHashTable(this AddHierarchyResponse node) => node.Details.DetailsToHashTable();
    }
}
