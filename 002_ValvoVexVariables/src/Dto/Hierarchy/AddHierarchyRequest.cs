/*
 * Carries the data for adding a hierarchy node: a required name, an optional hierarchy id and
 * parent id, a type, and a list of detail entries.
 */
using ValvoVex.Contract;
using ValvoVex.Variables.Enums;
using ValvoVex.Variables.Contract;

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics.CodeAnalysis;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ValvoVex.Variables.Dto.Hierarchy
{
  public record AddHierarchyRequest : IHierarachyAddable
  {
    public required string Name { get; init; }
    public int? HierarchyId { get; init; }

    /// <summary>
    /// Newtonsoft writes and reads Type as the enum member's name, not its number.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public HierarchyType Type { get; init; }
    public int? ParentId { get; init; }

    /// <summary>
    /// Entity Framework mapping ignores this list.
    /// </summary>
    [NotMapped]
    public List<DetailDto> Details { get; init; }

    public AddHierarchyRequest()
    {
      // Details starts empty, so callers can add entries without a null check.
      Details = [];
    }

    /// <summary>
    /// Exposes HierarchyId as the entity id only through IEntity. System.Text.Json is told to skip
    /// it.
    /// </summary>
    [System.Text.Json.Serialization.JsonIgnore]
    int? IEntity.Id => HierarchyId;
  }
}
