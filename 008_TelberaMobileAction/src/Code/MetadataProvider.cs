/*
 * Holds the metadata database file name, a password, a salt and a lock object as static members of
 * the metadata provider.
 */
using System.Security.Cryptography;
using Telbera.Common.Extensions;
using Telbera.MobileAction.DataModels.LocalEntity;
using Telbera.MobileAction.DependencyService;
using Microsoft.EntityFrameworkCore;
using Xamarin.Essentials;

namespace Telbera.MobileAction.Code
{
    public static class MetadataProvider
    {
        public const string DbFile = "metadata.db";
        private const string Pass = "<metadata-password>";
        private static readonly byte[] Salt = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        /// <summary>
        /// A shared object used as a lock.
        /// </summary>
        private static readonly object SyncRoot = new object();
    }
}
