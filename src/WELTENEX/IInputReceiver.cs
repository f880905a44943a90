/*
 * Receiver for mouse data and entered text; each handler returns a bool.
 */
namespace WELTENEX
{
    public interface IInputReceiver
    {
        bool HandleMouseInput(MouseInputData data);
        bool TextEntered(string text);
    }
}
