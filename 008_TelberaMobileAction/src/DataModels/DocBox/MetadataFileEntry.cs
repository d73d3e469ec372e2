/*
 * Extends the folder metadata record with a favorite flag; both constructors pass through to
 * MetadataFolderEntry, with IsFavorite defaulting to false.
 */
using System;

namespace Telbera.MobileAction.DataModels.DocBox
{
    public class MetadataFileEntry : MetadataFolderEntry
    {
        public bool IsFavorite { get; set; }

        /// <summary>
        /// Leaves EntryAdded and EntryUpdated unset, so IsValid stays false until both are
        /// assigned.
        /// </summary>
        public MetadataFileEntry(Guid id, string metadataJson, bool isFavorite = false)
            : base(id, metadataJson)
        {
            IsFavorite = isFavorite;
        }

        public MetadataFileEntry(Guid id, string metadataJson, DateTime entryAdded, DateTime entryUpdated, bool isFavorite = false)
            : base(id, metadataJson, entryAdded, entryUpdated)
        {
            IsFavorite = isFavorite;
        }
    }
}
