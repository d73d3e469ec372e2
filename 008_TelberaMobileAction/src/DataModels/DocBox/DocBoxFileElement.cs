/*
 * Pairs a list of DocBoxFile entries with the ActionParameter list that goes with them.
 */
using System.Collections.Generic;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;

namespace Telbera.MobileAction.DataModels.DocBox
{
    public class DocBoxFileElement
    {
        public List<DocBoxFile> DocBoxFiles { get; set; }
        public List<ActionParameter> Parameters { get; set; }  
    }
}
