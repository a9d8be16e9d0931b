/*
 * Declares a parameterless, stateless component that always renders the same fixed div naming the
 * library.
 */
namespace com.evrivo.lib.modals;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

public class Component1 : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<div class=\"my-component\">\n    This component is defined in the <strong>com.evrivo.lib.modals</strong> library.\n</div>");
    }
}
