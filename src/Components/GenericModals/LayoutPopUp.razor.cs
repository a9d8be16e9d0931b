namespace com.evrivo.lib.modals.Components.GenericModals;

using Microsoft.AspNetCore.Components;
using System.Threading.Tasks;


public partial class LayoutPopUp : ComponentBase
{
    /// <summary>
    /// Defaults here are overwritten whenever the parent passes these parameters.
    /// </summary>
    [Parameter]
    public string FooterClass { get; set; } = "footerPopUp";
    [Parameter]
    public string BodyClass { get; set; } = "bodyPopUp";
    [Parameter]
    public string ModalClass { get; set; } = "mediumModal";

    [Parameter]
    public string Title { get; set; }
    [Parameter]
    public RenderFragment TitleRender { get; set; }
    [Parameter]
    public RenderFragment BodyContent { get; set; }
    [Parameter]
    public RenderFragment FooterContent { get; set; }

    [Parameter]
    public bool IsShown { get; set; }
    /// <summary>
    /// permet un databinding
    /// </summary>
    public bool BoundIsShown
    {
        get
        {
            return IsShown;
        }
        set
        {
            IsShownChanged.InvokeAsync(value);
        }
    }
    [Parameter] public EventCallback<bool> IsShownChanged { get; set; }

    [Parameter]
    public bool CloseOnClickOutside { get; set; }


    /// <summary>
    /// Reference the modal instance
    /// </summary>
    private GenericModal _this = null;

    /// <summary>
    /// Update the component in the current state
    /// </summary>
    public async Task Update()
    {
        // Re-renders this popup first, yields, then refreshes the inner modal and its container.
        StateHasChanged(); // key to refresh page
        await Task.Delay(1);
        // Throws if called before the first render, since the reference is still unset.
        await _this.Update(); // call the parent component update
    }
}
