/*
 * Inserts imported data under an optional parent node, returning a nullable int.
 */
using ValvoVex.Variables.Dto.DSM;

namespace ValvoVex.Variables.Contract;

public interface IDsmImporter
{
    int? InsertData(DsmExportMdsObject data, int? parentNode);
}
