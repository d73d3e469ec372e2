/*
 * Loading indicator contract, where both showing and closing resolve to an IDisposable handle.
 */
using System;
using System.Threading.Tasks;

namespace Telbera.MobileAction.Services;

public interface ILoadingService
{
    Task<IDisposable> Show(string message);
    Task<IDisposable> Close();
}
