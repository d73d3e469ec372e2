/*
 * Holds a folder node of the document box tree, with flags and settings serialized through
 * DataContract members. Children keeps folders and files together; AddDocBoxData sets the child's
 * Parent before adding it, and that setter copies this folder's UniqueIdentifier into the child's
 * ParentUniqueIdentifier. EnumerateChildren walks only the folder descendants depth first, and
 * IsParentInHierarchy climbs the Parent chain to test ancestry. As with files, UniqueIdentifier is
 * generated on its first read unless one was assigned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;

namespace Telbera.MobileAction.DataModels.DocBox
{
    [DataContract]
    public class DocBoxFolder : IDocBoxData
    {
        private DocBoxFolder _parent;
        private Guid? _uniqueIdentifier;

        [DataMember]
        public bool IsSynchronizable { get; set; }

        [DataMember]
        public bool IsCreatedByMe { get; set; }

        [DataMember]
        public bool IsReleased { get; set; }

        [DataMember]
        public bool IsApproved { get; set; }

        [DataMember]
        public bool IsPreliminary { get; set; }

        [DataMember]
        public string DefaultObjectType { get; set; }

        [DataMember]
        public string DefaultObjectKey { get; set; }

        [DataMember]
        public string FolderDescription { get; set; }

        [DataMember]
        public string DocumentClass { get; set; }

        [DataMember]
        public string DocumentFormat { get; set; }

        [DataMember]
        public int NewerThan { get; set; }

        [DataMember]
        public string NewDocumentDefaultClass { get; set; }

        [DataMember]
        public string NewDocumentDefaultFormat { get; set; }

        [DataMember]
        public bool IsRoot { get; set; }

        public DocBoxFolder Parent
        {
            get => _parent;
            set
            {
                _parent = value;
                if (value != null)
                {
                    ParentUniqueIdentifier = value.UniqueIdentifier;
                }
            }
        }

        [DataMember]
        public Guid ParentUniqueIdentifier { get; set; }

        [DataMember]
        public string Title { get; set; }

        public DocBoxDataType Type => DocBoxDataType.Folder;

        [DataMember]
        public DateTime? TimeSynced { get; set; }

        [DataMember]
        public Guid UniqueIdentifier
        {
            get
            {
                if (!_uniqueIdentifier.HasValue)
                {
                    _uniqueIdentifier = Guid.NewGuid();
                }

                return _uniqueIdentifier.Value;
            }
            set => _uniqueIdentifier = value;
        }

        /// <summary>
        /// Not a data member, so the tree itself is not part of contract serialization; after
        /// deserialization only the ParentUniqueIdentifier values describe the structure.
        /// </summary>
        public List<IDocBoxData> Children { get; protected set; }

        public DocBoxFolder()
        {
            // Children starts empty so AddDocBoxData can add without a null check.
            this.Children = new List<IDocBoxData>();
            IsSynchronizable = true;
            IsCreatedByMe = true;
            NewerThan = 30;
            IsReleased = true;
            IsApproved = false;
            IsPreliminary = false;
        }

        public void AddDocBoxData(IDocBoxData data)
        {
            // Parent is set first so the child's ParentUniqueIdentifier is filled before it joins
            // the list; adding the same item twice stores it twice, and the item stays in any
            // previous parent's Children.
            data.Parent = this;
            Children.Add(data);
        }

        /// <summary>
        /// Works on the parent argument, not on this instance. Each folder is yielded before its
        /// own subfolders: for a parent holding B (which holds C) and then D, the order is B, C, D.
        /// Files are skipped.
        /// </summary>
        public IEnumerable<DocBoxFolder> EnumerateChildren(DocBoxFolder parent)
        {
            foreach (var child in parent.Children.OfType<DocBoxFolder>())
            {
                yield return child;

                foreach (var sub2 in EnumerateChildren(child))
                {
                    yield return sub2;
                }
            }
        }

        public override string ToString()
        {
            if (string.IsNullOrEmpty(Title))
                return base.ToString();

            return Title;
        }

        public bool IsParentInHierarchy(Guid guid)
        {
            // Recurses up the Parent chain: true when any ancestor's UniqueIdentifier equals guid,
            // false once a folder with no Parent is reached. The folder's own id is not compared.
            return (Parent != null && (Parent.UniqueIdentifier == guid || Parent.IsParentInHierarchy(guid)));
        }
    }
}
