/*
 * Immutable record that pairs a computer with a package and its revision, stage, state and
 * version. Every property is nullable and init-only, so consumers must handle missing values.
 * Record value equality compares all of them, including PolicyBase members.
 */
using ValvoVex.Variables.Enums;
using System;

namespace ValvoVex.Variables.Dto.Deployment.http;

public record PolicyResultsetResponse : PolicyBase
{
    public int? ComputerId { get; init; }

    public string? ComputerName { get; init; }

    public int? ComputerStage { get; init; }
    
    public int? PackageId { get; init; }

    public string? PackageName { get; init; }

    public int? PackageSortOrder { get; init; }

    public int? PackageStage { get; init; }

    public int? PackageRevisionId { get; init; }

    public int? PackageRevision { get; init; }

    public int? PackageLatestRevision { get; init; }

    public string? PackageVersion { get; init; }

    public PackageState? PackageState { get; init; }

    public DateTime? LastModified { get; init; }
}
