/*
 * Describes an item in a folder tree that points to its parent twice, by object reference and by
 * identifier, and also has a title, a type and a sync time.
 */
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Telbera.MobileAction.DataModels.DocBox
{
    public interface IDocBoxData
    {
        DocBoxFolder Parent { get; set; }
        string Title { get; set; }
        /// <summary>
        /// NotMapped keeps Type out of database mapping, and having no setter leaves implementers
        /// to supply it.
        /// </summary>
        [NotMapped]
        DocBoxDataType Type { get; }
        DateTime? TimeSynced { get; set; }
        Guid UniqueIdentifier { get; set; }
        Guid ParentUniqueIdentifier { get; set; }
    }
}
