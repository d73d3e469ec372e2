using System.Runtime.InteropServices;
using Xunit;

namespace Telbera.Cloud.General.Tests
{
    /// <summary>
    /// A fact that opens a SQLite database, skipped where SQLite's native part does not ship.
    /// </summary>
    public sealed class X64FactAttribute : FactAttribute
    {
        public X64FactAttribute()
        {
            if (RuntimeInformation.ProcessArchitecture != Architecture.X64)
            {
                Skip = "System.Data.SQLite ships its native part (SQLite.Interop.dll) for x64 only.";
            }
        }
    }
}
