namespace com.evrivo.lib.modals.Components;

using Microsoft.AspNetCore.Components;
using System.Threading.Tasks;
using System.Collections.Generic;



public partial class ModalContainer : ComponentBase
{
    /// <summary>
    /// The container renders its modals in this order, so the list order is also the z-order.
    /// </summary>
    public List<GenericModal> Modals = new List<GenericModal>(); // collection of the current displayed modal (this var need to be public)

    public int Position { get; set; } // Indicate the number of modals to show

    /// <summary>
    /// Check if an outside click was done, and call the closure if authorized by the modal instance
    /// </summary>
    private void OutsideClick(GenericModal modal)
    {
        // Modals that set CloseOnClickOutside to false ignore backdrop clicks.
        if(modal.CloseOnClickOutside)
        {
            modal.BoundIsShown = false;
        }
    }

    /// <summary>
    /// pour mettre à jour une instance, la rendre visible
    /// </summary>
	public async void Update() // need to be not for awaiter (for all modals instance)
    {
        // async void lets callers fire the update without awaiting it; exceptions after the await
        // are not observed by them.
        StateHasChanged(); // key to refresh page
        await Task.Delay(1);
    }
    
    /// <summary>
    /// Clear all instance
    /// </summary>
    public void Clear()
    {
        // Closes each modal as an outside click does, over a copy since a closing modal removes itself.
        foreach (GenericModal modal in Modals.ToArray())
        {
            modal.BoundIsShown = false;
        }
        Modals.Clear();
        Update();
    }
	
	
}
