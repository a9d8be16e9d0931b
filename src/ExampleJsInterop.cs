/*
 * Wraps the library's JavaScript module, which is imported on the first Prompt call and reused for
 * every later call.
 */
namespace com.evrivo.lib.modals;

using Microsoft.JSInterop;
using System;
using System.Threading.Tasks;

/// <summary>
/// Loads the library's JavaScript module on first use and calls into it
/// </summary>
public class ExampleJsInterop : IAsyncDisposable
{
    private readonly Lazy<Task<IJSObjectReference>> moduleTask;

    public ExampleJsInterop(IJSRuntime jsRuntime)
    {
        moduleTask = new Lazy<Task<IJSObjectReference>>(
            () => jsRuntime.InvokeAsync<IJSObjectReference>("import", "./_content/com.evrivo.lib.modals/exampleJsInterop.js").AsTask());
    }

    public async ValueTask<string> Prompt(string message)
    {
        IJSObjectReference module = await moduleTask.Value;
        // Returns whatever the module's showPrompt function yields, read as a string.
        return await module.InvokeAsync<string>("showPrompt", message);
    }

    public async ValueTask DisposeAsync()
    {
        // Disposes the module only if an import was started, so disposing an unused instance makes
        // no JavaScript call.
        if (moduleTask.IsValueCreated)
        {
            IJSObjectReference module = await moduleTask.Value;
            await module.DisposeAsync();
        }
    }
}
