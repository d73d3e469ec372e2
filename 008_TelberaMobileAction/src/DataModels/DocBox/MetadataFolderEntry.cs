/*
 * Holds an item's id, its metadata as a JSON string, and its added and updated timestamps; IsValid
 * checks that the JSON and both times were filled.
 */
using System;

namespace Telbera.MobileAction.DataModels.DocBox
{
    public class MetadataFolderEntry
    {
        public Guid Id { get; set; }

        public string MetadataJson { get; set; }

        public DateTime EntryAdded { get; set; }

        public DateTime EntryUpdated { get; set; }

        /// <summary>
        /// DateTime.MinValue is the default of an unset DateTime, so an entry built with the
        /// two-argument constructor is invalid until both times are set.
        /// </summary>
        public bool IsValid => !string.IsNullOrEmpty(MetadataJson) && EntryAdded != DateTime.MinValue && EntryUpdated != DateTime.MinValue;

        public MetadataFolderEntry(Guid id, string metadataJson)
        {
            Id = id;
            MetadataJson = metadataJson;
        }

        public MetadataFolderEntry(Guid id, string metadataJson, DateTime entryAdded, DateTime entryUpdated)
            : this(id, metadataJson)
        {
            EntryAdded = entryAdded;
            EntryUpdated = entryUpdated;
        }
    }
}
