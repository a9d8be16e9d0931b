/*
 * Renders an error popup as a LayoutPopUp. Its body shows Message centered, and pre-line keeps the
 * line breaks in the text. Its footer holds a single check-icon button. Title, the classes,
 * CloseOnClickOutside and IsShown are passed down, and the layout's state changes return through
 * BoundIsShown. The button calls _onclickOk, which runs OnClickOk when it is set and otherwise
 * asks the parent to hide the popup.
 */
namespace com.evrivo.lib.modals.Components.GenericModals;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;

public partial class PopUpError
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<LayoutPopUp>(0);
        builder.AddAttribute(1, "CloseOnClickOutside", CloseOnClickOutside);
        builder.AddAttribute(2, "Title", Title);
        builder.AddAttribute(3, "ModalClass", ModalClass);
        builder.AddAttribute(16, "BodyClass", BodyClass);
        builder.AddAttribute(17, "FooterClass", FooterClass);
        builder.AddAttribute(4, "IsShown", IsShown);
        // Forwards state changes from the layout to this component's parent through BoundIsShown.
        builder.AddAttribute(5, "IsShownChanged", EventCallback.Factory.Create<bool>(this, value => BoundIsShown = value));
        builder.AddAttribute(6, "BodyContent", (RenderFragment)(body =>
        {
            body.OpenElement(7, "div");
            body.AddAttribute(8, "style", "display: flex; justify-content: center; align-items: center; white-space: pre-line;");
            body.AddContent(9, Message);
            body.CloseElement();
        }));
        builder.AddAttribute(10, "FooterContent", (RenderFragment)(footer =>
        {
            footer.OpenElement(11, "button");
            // The handler is wrapped in a parameterless Action, so the click is handled without
            // reading any event arguments.
            footer.AddAttribute(12, "onclick", new Action(_onclickOk));
            footer.AddAttribute(13, "class", "btn backgroundMainColor");
            footer.AddMarkupContent(14, "<i class=\"fa fa-check whiteIcon\"></i>");
            footer.CloseElement();
        }));
        builder.CloseComponent();
    }
}
