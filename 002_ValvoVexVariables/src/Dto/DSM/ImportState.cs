/*
 * Reports an import's progress: its state, written by Newtonsoft as the enum member's name,
 * optional start and finish times, processed count and message.
 */
using System;
using ValvoVex.Variables.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ValvoVex.Variables.Dto.DSM;

public class ImportState
{
  [JsonConverter(typeof(StringEnumConverter))]
  public ImportStateType State { get; set; }
  public DateTime? Started { get; set; }
  public DateTime? Finished { get; set; }
  public int ProcessedItems { get; set; }
  public string? Message { get; set; }
}
