namespace com.evrivo.lib.modals.Components.GenericModals;

using Microsoft.AspNetCore.Components;
using System.Threading.Tasks;



public partial class PopUpError : ComponentBase
{
    [Parameter]
    public string Message { get; set; }
    /// <summary>
    /// Passed to the inner popup; the defaults are LayoutPopUp's.
    /// </summary>
    [Parameter]
    public string BodyClass { get; set; } = "bodyPopUp";
    [Parameter]
    public string FooterClass { get; set; } = "footerPopUp";


    /// <summary>
    /// The title defaults to the French word for error.
    /// </summary>
    [Parameter]
    public string Title { get; set; } = "Erreur";

    /// <summary>
    /// Action à réaliser au clique des Ok.
    /// </summary>
    [Parameter]
    public System.Action OnClickOk { get; set; }
    [Parameter]
    public bool IsShown { get; set; }
    [Parameter]
    public string ModalClass { get; set; }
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

    private void _onclickOk()
    {
        // A supplied OnClickOk replaces the default close, so the callback must hide the popup
        // itself if that is wanted.
        if (OnClickOk != null)
        {
            OnClickOk?.Invoke();
        }
        else
        {
            this.BoundIsShown = false;
        }
    }

    /// <summary>
    /// Replaces any OnClickOk with a plain close so the Ok button always dismisses the error.
    /// </summary>
    public void ShowException(System.Exception e)
    {
        // This overwrites a callback set through parameters, and the next parameter set can
        // restore it.
        this.OnClickOk = () => this.BoundIsShown = false;
        Message = e.Message;
        // Showing happens through IsShownChanged, so it only works when the parent binds IsShown.
        BoundIsShown = true;
    }

    public override async Task SetParametersAsync(ParameterView parameters)
    {
        // Compare before the base call, because once it runs IsShown already holds the new value.
        var isShownUpdated = parameters.TryGetValue<bool>(nameof(IsShown), out var newIsOpenParameter) && newIsOpenParameter != IsShown;
        await base.SetParametersAsync(parameters);  // pour fonctionner avec BoundIsShown le base.SetParametersAsync doit être appelé avant
        // Permet de mettre a jour, lorsque il changement de status
        if (isShownUpdated)
        {
            await Update();
        }
    }
    /// <summary>
    /// Update the component in the current state
    /// </summary>
    private async Task Update()
    {
        StateHasChanged(); // key to refresh page
        await Task.Delay(1);
    }
}
