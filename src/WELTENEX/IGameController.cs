/*
 * Extends the controller lifecycle with starting, pausing or resuming, and stopping a game.
 */
namespace WELTENEX
{
    public interface IGameController : IController
    {
        void StartGame();
        void Pause(bool isPaused);
        void Stop();
    }
}
