/*
 * Holds one document entry of the document box tree: metadata copied from a service Document,
 * serialized through its DataContract members. A file is linked to a folder through
 * DocBoxFolder.AddDocBoxData, which sets Parent; that setter copies the folder's UniqueIdentifier
 * into ParentUniqueIdentifier so the link is kept as a data member while Parent itself is not one.
 * UniqueIdentifier is created lazily, so an entry gets its Guid when something first reads it or a
 * deserializer assigns it. ToMetadataEntry serializes the whole object to JSON and wraps it in a
 * MetadataFileEntry stamped with the current time.
 */
using System;
using System.Runtime.Serialization;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Telbera.Common.Extensions;
using Document = Telbera.Cloud.Apps.IxlaLix.Client.Portable.Document;

namespace Telbera.MobileAction.DataModels.DocBox
{
    [DataContract]
    public class DocBoxFile : IDocBoxData
    {
        /// <summary>
        /// Backing field for Parent; it has no DataMember attribute, so after deserialization only
        /// ParentUniqueIdentifier points at the folder.
        /// </summary>
        private DocBoxFolder _parent;
        /// <summary>
        /// Null until UniqueIdentifier is first read or assigned.
        /// </summary>
        private Guid? _uniqueIdentifier;

        [DataMember]
        public string Author { get; set; }

        [DataMember]
        public string DocumentDescription { get; set; }

        [DataMember]
        public string DocumentFormat { get; set; }

        [DataMember]
        public string DocumentFormatDescription { get; set; }

        [DataMember]
        public string DocumentNumber { get; set; }

        [DataMember]
        public string DocumentRevision { get; set; }

        [DataMember]
        public string FileName { get; set; }

        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public bool IsFavorite { get; set; }

        public DocBoxFolder Parent
        {
            get => _parent;
            // Assigning null clears the reference but leaves ParentUniqueIdentifier at its
            // previous value.
            set
            {
                _parent = value;
                if (value != null)
                {
                    // Reading the folder's UniqueIdentifier here creates the folder's Guid if it
                    // had none yet.
                    ParentUniqueIdentifier = value.UniqueIdentifier;
                }
            }
        }

        public DocBoxDataType Type => DocBoxDataType.File;

        [DataMember]
        public DateTime? TimeSynced { get; set; }

        [DataMember]
        public Guid ParentUniqueIdentifier { get; set; }

        [DataMember]
        public Guid UniqueIdentifier
        {
            get
            {
                // The first read on an object with no assigned id creates a Guid and keeps it, so
                // later reads return the same value.
                if (!_uniqueIdentifier.HasValue)
                {
                    _uniqueIdentifier = Guid.NewGuid();
                }

                return _uniqueIdentifier.Value;
            }
            set => _uniqueIdentifier = value;
        }

        [DataMember]
        public double OriginalFileSize { get; set; }

        [DataMember]
        public double ViewFileSize { get; set; }

        [DataMember]
        public string DocumentSheet { get; set; }

        [DataMember]
        public string DocumentType { get; set; }

        [DataMember]
        public string DocumentState { get; set; }

        [DataMember]
        public string DocumentClass { get; set; }

        [DataMember]
        public string Extension { get; set; }

        /// <summary>
        /// Not marked DataMember, like LUName and the two key references below, so these are left
        /// out of contract-based serialization.
        /// </summary>
        public int? LocalDbId { get; set; }

        public string LUName { get; set; }

        public string KeyRefEo { get; set; }
        public bool ContainsKeyRefEquipmentObject(string mchCode)
        {
            // Substring test, so a code contained inside a longer value in KeyRefEo also matches;
            // false when KeyRefEo is null or empty.
            return !string.IsNullOrEmpty(KeyRefEo) && KeyRefEo.Contains(mchCode);
        }
        public string KeyRefCn { get; set; }

        public bool ContainsKeyRefCustomerInfo(string customerNo)
        {
            // Same substring test as ContainsKeyRefEquipmentObject, applied to KeyRefCn.
            return !string.IsNullOrEmpty(KeyRefCn) && KeyRefCn.Contains(customerNo);
        }

        public DocBoxFile()
        {
        }

        /// <summary>
        /// The document must not be null. TimeSynced takes local time at construction, and the file
        /// counts as a favorite when FAVORITE_COUNT is above zero, e.g. 2 gives true and 0 gives
        /// false.
        /// </summary>
        public DocBoxFile(Document document)
        {
            OriginalFileSize = document.ORIG_FILE_SIZE;
            ViewFileSize = document.VIEW_FILE_SIZE;
            DocumentDescription = document.DOC_CLASS_DESC;
            DocumentSheet = document.DOC_SHEET;
            DocumentType = document.DOC_TYPE;
            DocumentState = document.DOCUENT_STATE;
            DocumentClass = document.DOC_CLASS;
            DocumentFormat = document.DOC_FORMAT;
            DocumentFormatDescription = document.DOC_FORMAT_DESC;
            DocumentNumber = document.DOC_NO;
            DocumentRevision = document.DOC_REV;
            TimeSynced = DateTime.Now;
            Title = document.TITLE;
            Extension = document.FILE_EXTENTION;
            FileName = document.FILE_NAME;
            IsFavorite = document.FAVORITE_COUNT > 0;
            KeyRefEo = document.KeyRefEo;
            KeyRefCn = document.KeyRefCn;
        }

        public override string ToString()
        {
            // Falls back to object.ToString, the type name, when Title is null or empty.
            if (string.IsNullOrEmpty(Title))
                return base.ToString();

            return Title;
        }

        public MetadataFileEntry ToMetadataEntry()
        {
            // The JSON contains every serialized member of this object; both the added and the
            // updated time receive the same now value.
            var json = this.ToJsonString();
            var now = DateTime.Now;

            return new MetadataFileEntry(UniqueIdentifier, json, now, now, IsFavorite);
        }
    }
}
