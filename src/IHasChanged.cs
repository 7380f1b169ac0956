/*
 * Declares the callback that Slot broadcasts up its hierarchy after accepting a dropped item.
 */
namespace UnityEngine.EventSystems
{
    public interface IHasChanged : IEventSystemHandler
    {
        void HasChanged();
    }
}
