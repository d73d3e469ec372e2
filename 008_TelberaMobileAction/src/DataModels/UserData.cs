/*
 * Holds one stored user's credentials and connection fields and converts them into a
 * ConnectionInfo for connecting.
 */
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud;
using Telbera.Common.Models;
using System;

namespace Telbera.MobileAction.DataModels
{
    public class UserData
    {
        public int Id { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public string CloudUrl { get; set; }

        public string SystemId { get; set; }

        public bool Active { get; set; }

        public string DeviceId { get; set; }
        public String ConnAction { get; set; }

        // Converting from local Entity to common entity
        public ConnectionInfo ToConnectionInfo()
        {
            // Passes the fields in the constructor's order, with a fixed false as the fifth
            // argument and Id and Active left out.
            return new ConnectionInfo(CloudUrl, SystemId, UserName, Password,false,DeviceId, ConnAction);
        }

    }

}
