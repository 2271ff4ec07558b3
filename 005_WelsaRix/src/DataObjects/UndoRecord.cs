/*
 * Records what an edit does to project records so that the edit can be reversed. The constructor
 * snapshots copies of the records that are about to change. Callers log each added or deleted
 * record together with its predecessor. PerformUndoOnChangedRecords swaps the contents of each
 * live record with its snapshot.
 */
using System.Collections.Generic;
using System.Linq;

namespace WelsaRix.ProjectData
{
    class UndoRecord
    {
        /// <summary>
        /// The key is the live record that will be edited, and the value is a copy taken before the
        /// edit.
        /// </summary>
        readonly Dictionary<ProjectDatabaseRecord, ProjectDatabaseRecord> _newRecordToOldRecordMap = new Dictionary<ProjectDatabaseRecord, ProjectDatabaseRecord>();

        readonly List<RecordWithPredecessor> _newRecords = new List<RecordWithPredecessor>();
        readonly List<RecordWithPredecessor> _deletedRecords = new List<RecordWithPredecessor>();

        public UndoRecord(ProjectDatabaseRecord[] recordsAboutTochange)
        {
            foreach (var record in recordsAboutTochange)
            {
                // The copies are taken here, so this object must be created before the records are
                // modified.
                var oldRecord = new ProjectDatabaseRecord(record);
                _newRecordToOldRecordMap.Add(record, oldRecord);
            }
        }

        public void AddNewRecord(ProjectDatabaseRecord record, ProjectDatabaseRecord predecessor)
        {
            _newRecords.Add(new RecordWithPredecessor(record, predecessor));
        }

        public void AddDeletedecord(ProjectDatabaseRecord record, ProjectDatabaseRecord predecessor)
        {
            _deletedRecords.Add(new RecordWithPredecessor(record, predecessor));
        }

        /// <summary>
        /// True when the edit only changed existing records, adding or deleting none.
        /// </summary>
        public bool ContainsNoNewOrDeletedRecords()
        {
            return !_newRecords.Any() && !_deletedRecords.Any();
        }

        public ProjectDatabaseRecord[] GetChangedRecords()
        {
            // Returns the live records, not the snapshots.
            return _newRecordToOldRecordMap.Keys.ToArray();
        }

        public RecordWithPredecessor[] GetNewRecords()
        {
            return _newRecords.ToArray();
        }

        public RecordWithPredecessor[] GetDeletedRecords()
        {
            return _deletedRecords.ToArray();
        }

        public void PerformUndoOnChangedRecords()
        {
            foreach (var record in _newRecordToOldRecordMap.Keys)
            {
                // Swaps instead of overwriting. The live record gets the old values and the
                // snapshot gets the current ones, so a second call reapplies the edit. The
                // temporary copy keeps the current values, which the first CopyFrom would
                // otherwise overwrite before the snapshot is updated.
                var recordCopy = new ProjectDatabaseRecord(record);
                record.CopyFrom(_newRecordToOldRecordMap[record], false);
                _newRecordToOldRecordMap[record].CopyFrom(recordCopy, false);
            }
        }

        public struct RecordWithPredecessor
        {
            public readonly ProjectDatabaseRecord Record;
            public readonly ProjectDatabaseRecord Predecessor;

            public RecordWithPredecessor(ProjectDatabaseRecord record, ProjectDatabaseRecord predecessor)
            {
                Record = record;
                Predecessor = predecessor;
            }
        }
    }
}
