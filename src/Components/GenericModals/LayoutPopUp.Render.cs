/*
 * Renders the popup layout by putting a title header, a body and a footer inside a GenericModal,
 * which the cascading ModalContainer then draws. IsShown, CloseOnClickOutside and ModalClass go
 * straight to the modal. The modal's IsShownChanged events come back through this component's
 * BoundIsShown and on to its own parent. A reference capture keeps the created GenericModal in
 * _this, so that Update can refresh the modal after this layout re-renders.
 */
namespace com.evrivo.lib.modals.Components.GenericModals;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

public partial class LayoutPopUp
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<GenericModal>(0);
        builder.AddAttribute(1, "CloseOnClickOutside", CloseOnClickOutside);
        builder.AddAttribute(2, "Class", ModalClass);
        builder.AddAttribute(3, "IsShown", IsShown);
        // Raises the modal's requested state through BoundIsShown so that it reaches the page's binding.
        builder.AddAttribute(4, "IsShownChanged", EventCallback.Factory.Create<bool>(this, value => BoundIsShown = value));
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenElement(6, "div");
            content.AddAttribute(7, "class", "mainPopUp");
            // header
            content.OpenElement(8, "div");
            content.AddAttribute(9, "class", "headerPopUp");
            // A null or empty Title falls back to the TitleRender fragment. A non-empty Title is
            // drawn as an h3, and TitleRender is then ignored.
            if (string.IsNullOrEmpty(Title))
            {
                content.AddContent(10, TitleRender);
            }
            else
            {
                content.OpenElement(11, "h3");
                content.AddContent(12, Title);
                content.CloseElement();
            }
            content.CloseElement();
            content.AddMarkupContent(13, "\n        ");
            // content
            content.OpenElement(14, "div");
            content.AddAttribute(15, "class", BodyClass);
            content.AddContent(16, BodyContent);
            content.CloseElement();
            content.AddMarkupContent(17, "\n        ");
            // footer
            content.OpenElement(18, "div");
            content.AddAttribute(19, "class", FooterClass);
            content.AddContent(20, FooterContent);
            content.CloseElement();
            content.CloseElement();
        }));
        builder.AddComponentReferenceCapture(21, value => _this = (GenericModal)value);
        builder.CloseComponent();
    }
}
