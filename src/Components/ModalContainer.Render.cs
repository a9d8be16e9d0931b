/*
 * Cascades this container under the name ModalContainer, so that each GenericModal below it can
 * register itself in Modals. It then draws every shown modal from that list. Each modal becomes a
 * full overlay div stacked by its ZIndex, with an inner block holding the modal's ChildContent. A
 * click on the overlay goes to OutsideClick, while clicks inside the block stop propagating and
 * never reach it.
 */
namespace com.evrivo.lib.modals.Components;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;

public partial class ModalContainer
{
    // Needed to refreshing an layout body (MainLayout)
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<CascadingValue<ModalContainer>>(0);
        builder.AddAttribute(1, "Value", this);
        builder.AddAttribute(2, "Name", "ModalContainer");
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenElement(4, "div");
            content.AddAttribute(5, "class", "modalsGeneralContainer");
            foreach (GenericModal modal in Modals) // Read the stack of current modal displayed
            {
                if (modal.IsShown)
                {
                    // surface modal global
                    content.OpenElement(6, "div");
                    // Only the entry at index 0 gets firstModalContainer. In a stack of two, that
                    // is the modal with z-index 1000, drawn beneath the one at 1001.
                    content.AddAttribute(7, "class", "modalContainer " + (Modals[0] == modal ? "firstModalContainer" : ""));
                    content.AddAttribute(8, "style", "z-index: " + modal.ZIndex.ToString());
                    content.AddAttribute(9, "onclick", new Action(() => OutsideClick(modal)));
                    // Modal "block"
                    content.OpenElement(10, "div");
                    content.AddAttribute(11, "class", "modalEvrivo " + modal.Class);
                    content.AddEventStopPropagationAttribute(12, "onclick", true);
                    content.AddContent(13, modal.ChildContent);
                    content.CloseElement();
                    content.CloseElement();
                }
            }
            content.CloseElement();
        }));
        builder.CloseComponent();
    }
}
