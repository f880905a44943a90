/*
 * UI element that can also be opened with a data object, and that reports a layer number and
 * whether it is in a transition.
 */
namespace WELTENEX
{
    public interface IPanelController : IUiElement {
        void Open(object data);
        int GetLayer();
        bool IsInTransition();
    }
}
