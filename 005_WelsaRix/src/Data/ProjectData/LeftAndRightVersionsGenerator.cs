/*
 * Builds a left-hand and a right-hand copy of every original project record and renames and
 * rehinges each copy. Callers set the public prefix, suffix, alternative and hinging fields, then
 * call ProcessLeftAndRightVersions; the results are read from LeftHandRecords and
 * RightHandRecords. If AlternativeDefinition is set, the copies for AlternativeHand first take its
 * Ttype, so that hand looks up a different unit definition. When hinging is forced, each door
 * arrangement entry gets the hand's hinging type, and an entry with no arrangement id is filled
 * from the matching unit definition's entry at the same index.
 */
using System.Collections.Generic;
using System.Linq;
using WelsaRix.Doors;
using WelsaRix.Units;

namespace WelsaRix.ProjectData
{
  /// <remarks>
  /// Modification of the database record's Ttype and Description
  /// is used for unit definitions that change Ttype (e.g. 25->27),
  /// while modification of Code and Title let you create left and
  /// right hand names.
  /// </remarks>
  internal class LeftAndRightVersionsGenerator
  {
    /////////////////////////////////////
    /// PROPERTIES
    /////////////////////////////////////

    public UnitDefinition[] UnitDefinitions { get; }

    /// <summary>
    /// Keys are the modified copies and values are the originals they were built from; null until
    /// ProcessLeftAndRightVersions has run.
    /// </summary>
    public Dictionary<ProjectDatabaseRecord, ProjectDatabaseRecord> LeftHandRecords { get; private set; }

    public Dictionary<ProjectDatabaseRecord, ProjectDatabaseRecord> RightHandRecords { get; private set; }

    /////////////////////////////////////
    /// PUBLIC FIELDS
    /////////////////////////////////////

    public UnitDefinition AlternativeDefinition;
    /// <summary>
    /// The hand whose copies take AlternativeDefinition's Ttype; ignored while
    /// AlternativeDefinition is null.
    /// </summary>
    public Hand AlternativeHand = Hand.Right;

    public string LeftCodePrefix;
    public string LeftCodeSuffix;

    public string LeftTitlePrefix;
    public string LeftTitleSuffix;
    /// <summary>
    /// When false, left copies keep their door arrangement entries untouched and only code and
    /// title change.
    /// </summary>
    public bool ForceLeftDoorHinging = true;

    public string RightCodePrefix;
    public string RightCodeSuffix;

    public string RightTitlePrefix;
    public string RightTitleSuffix;
    public bool ForceRightDoorHinging = true;

    /////////////////////////////////////
    /// PRIVATE FIELDS
    /////////////////////////////////////

    private readonly ProjectDatabaseRecord[] _originalRecords;

    /////////////////////////////////////
    /// CONSTRUCTORS
    /////////////////////////////////////

    public LeftAndRightVersionsGenerator(ProjectDatabaseRecord[] originalRecords, UnitDefinition[] unitDefinitions)
    {
      _originalRecords = originalRecords;
      UnitDefinitions = unitDefinitions;
    }

    /// <summary>
    /// Copies every setting and shares the same original record array, but not the result
    /// dictionaries, so the new instance has no results until it is processed itself.
    /// </summary>
    public LeftAndRightVersionsGenerator(LeftAndRightVersionsGenerator other)
    {
      _originalRecords = other._originalRecords;
      UnitDefinitions = other.UnitDefinitions;
      AlternativeDefinition = other.AlternativeDefinition;
      AlternativeHand = other.AlternativeHand;

      LeftCodePrefix = other.LeftCodePrefix;
      LeftCodeSuffix = other.LeftCodeSuffix;
      LeftTitlePrefix = other.LeftTitlePrefix;
      LeftTitleSuffix = other.LeftTitleSuffix;
      ForceLeftDoorHinging = other.ForceLeftDoorHinging;

      RightCodePrefix = other.RightCodePrefix;
      RightCodeSuffix = other.RightCodeSuffix;
      RightTitlePrefix = other.RightTitlePrefix;
      RightTitleSuffix = other.RightTitleSuffix;
      ForceRightDoorHinging = other.ForceRightDoorHinging;
    }

    /////////////////////////////////////
    /// PUBLIC METHODS
    /////////////////////////////////////

    public void ProcessLeftAndRightVersions()
    {
      // Both dictionaries are rebuilt on every call; ToDictionary throws if two of the built keys
      // compare equal.
      LeftHandRecords = _originalRecords.ToDictionary(r => new ProjectDatabaseRecord(r), r => r);
      RightHandRecords = _originalRecords.ToDictionary(r => new ProjectDatabaseRecord(r), r => r);

      // without an alternative ttype both hands keep the original's ttype
      var alternativeHandRecords = AlternativeDefinition == null ? new Dictionary<ProjectDatabaseRecord, ProjectDatabaseRecord>() : AlternativeHand == Hand.Left ? LeftHandRecords : RightHandRecords;
      // With no alternative the loop runs over an empty dictionary, so AlternativeDefinition is
      // never dereferenced when null.
      foreach (var record in alternativeHandRecords.Keys)
      {
        record.Ttype = AlternativeDefinition.Ttype;
        record.TtypeDescription = AlternativeDefinition.DescriptionWithoutSet;
      }

      foreach (var record in LeftHandRecords.Keys)
      {
        // Looked up after the Ttype swap, so alternative-hand copies use the alternative
        // definition's templates (e.g. Ttype 25 changed to 27 finds the 27 definition); Single
        // throws if no definition or more than one has this Ttype.
        var definition = UnitDefinitions.Single(def => def.Ttype == record.Ttype);

        // A null prefix or suffix concatenates as an empty string, so unset fields leave the code
        // unchanged.
        record.Code = LeftCodePrefix + record.Code + LeftCodeSuffix;
        record.Title = LeftTitlePrefix + record.Title + LeftTitleSuffix;

        if (!ForceLeftDoorHinging) continue;

        // Hinging is set before the id check, so every entry gets the left hand even when its own
        // arrangement is kept.
        for (var i = 0; i < record.DoorArrangementPropertyDefinitions.Count; i++)
        {
          var propertyDefinition = record.DoorArrangementPropertyDefinitions[i];
          propertyDefinition.DoorHingingType = DoorHinging.DoorHingingType.Left;
          if (!string.IsNullOrEmpty(propertyDefinition.DoorArrangementId)) continue;

          // Matched by position, so the definition needs at least as many entries as the record or
          // this index throws.
          var templatePropertyDefinition = definition.DoorArrangementPropertyDefinitions[i];
          propertyDefinition.DoorArrangementId = templatePropertyDefinition.DoorArrangementId;
          propertyDefinition.DoorFrameType = templatePropertyDefinition.DoorFrameType;
          propertyDefinition.DoorArrangementDefinition = templatePropertyDefinition.DoorArrangementDefinition;
        }
      }

      foreach (var record in RightHandRecords.Keys)
      {
        var definition = UnitDefinitions.Single(def => def.Ttype == record.Ttype);

        // Same renaming as the left loop, using the right-hand prefixes and suffixes on the
        // separate right-hand copies.
        record.Code = RightCodePrefix + record.Code + RightCodeSuffix;
        record.Title = RightTitlePrefix + record.Title + RightTitleSuffix;

        if (!ForceRightDoorHinging) continue;

        for (var i = 0; i < record.DoorArrangementPropertyDefinitions.Count; i++)
        {
          var propertyDefinition = record.DoorArrangementPropertyDefinitions[i];
          // As in the left loop, every entry is rehinged and only entries with an empty
          // arrangement id take the template's id, frame type and definition.
          propertyDefinition.DoorHingingType = DoorHinging.DoorHingingType.Right;

          if (!string.IsNullOrEmpty(propertyDefinition.DoorArrangementId)) continue;

          var templatePropertyDefinition = definition.DoorArrangementPropertyDefinitions[i];
          propertyDefinition.DoorArrangementId = templatePropertyDefinition.DoorArrangementId;
          propertyDefinition.DoorFrameType = templatePropertyDefinition.DoorFrameType;
          propertyDefinition.DoorArrangementDefinition = templatePropertyDefinition.DoorArrangementDefinition;
        }
      }
    }

    /////////////////////////////////
    /// TYPES
    /////////////////////////////////

    public enum Hand
    {
      Left,
      Right
    }
  }
}
