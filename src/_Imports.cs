/*
 * An empty component class with no members and no render output.
 */
namespace com.evrivo.lib.modals;

using Microsoft.AspNetCore.Components;

public class _Imports : ComponentBase
{
}
