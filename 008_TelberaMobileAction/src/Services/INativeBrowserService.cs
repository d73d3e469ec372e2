/*
 * Contract that opens a URL in a native browser and reports a BrowserResult, with disposable
 * implementers.
 */
using System;
using System.Threading.Tasks;
using Telbera.MobileAction.Models;

namespace Telbera.MobileAction.Services;

public interface INativeBrowserService : IDisposable
{
    Task<BrowserResult> LaunchBrowser(string url);
}
