namespace com.evrivo.lib.modals.Components;

using Microsoft.AspNetCore.Components;
using System.Threading.Tasks;


/// <summary>
/// A modal registers itself in the cascaded container's list while shown; the container renders it.
/// </summary>
public class GenericModal : ComponentBase
{
    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    [Parameter]
    public string Class { get; set; } = "mediumModal";

    [Parameter]
    public bool CloseOnClickOutside { get; set; } = true;

    [CascadingParameter(Name = nameof(ModalContainer))]
    public ModalContainer? Layout
    {
        get => _modalContainer;
        set
        {
            // Re-syncing the bound flag only on an actual change avoids raising IsShownChanged on
            // every cascade. The stored flag is then forgotten, so that IsShown reads the new
            // container's list and the flag that comes back adds the modal.
            if (_modalContainer != value)
            {
                _modalContainer = value;
                BoundIsShown = _isShown.GetValueOrDefault();
                _isShown = null;
            }
        }
    }

    private ModalContainer? _modalContainer;

    /// <summary>
    /// Défini la position dans la pile
    /// </summary>
    public int ZIndex
    {
        get
        {
            // Stack depth sets the z-order: the first modal gets 1000, the second 1001; without a
            // container IndexOf is skipped and it gets 999.
            return 1000 + (_modalContainer?.Modals.IndexOf(this) ?? -1);
        }
    }

    public bool? _isShown;

    /// <summary>
    /// Permet le binding
    /// </summary>
    public bool BoundIsShown
    {
        get
        {
            return IsShown;
        }
        set
        {
            // Only raises the change event; the new value arrives back through the IsShown
            // parameter.
            IsShownChanged.InvokeAsync(value);
        }
    }

    [Parameter]
    // Si utilisé dans une instance, fonctionne en mode statique
    public bool IsShown
    {
        get
        {
            if (_isShown == null)
            {
                // The first read takes visibility from the container list when no value has been
                // set yet.
                bool newValue = _modalContainer?.Modals.Contains(this) ?? false;
                _isShown = newValue;
                return newValue;
            }
            return (bool)_isShown;

        }
        set
        {
            if (_modalContainer != null)
            {
                // avoid multiple update
                if (value && !IsShown) _modalContainer.Modals.Add(this);
                // Removing a modal that is not in the list does nothing, so hiding twice is
                // harmless.
                if (!value)
                {
                    _modalContainer.Modals.Remove(this);
                }
            }
            _isShown = value;
        }
    }

    [Parameter] public EventCallback<bool> IsShownChanged { get; set; }


    public async Task Update()
    {
        StateHasChanged(); // key to refresh page
        _modalContainer?.Update();
        await Task.Delay(1);
    }

    public override async Task SetParametersAsync(ParameterView parameters)
    {
        // Compare before the base call, because once it runs IsShown already holds the new value.
        var isShownUpdated = parameters.TryGetValue<bool>(nameof(IsShown), out var newIsOpenParameter) && newIsOpenParameter != IsShown;
        await base.SetParametersAsync(parameters);  // pour fonctionner avec BoundIsShown le base.SetParametersAsync doit être appelé avant
        // Permet de mettre a jour, lorsque il changement de status
        if (isShownUpdated)
        {
            // Updates only on a real visibility change so the container re-renders its stack.
            await Update();
        }
    }
}
