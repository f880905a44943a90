/*
 * Abstract game controller that adds empty start, pause and stop hooks to Controller for
 * subclasses to override.
 */
namespace WELTENEX
{
	public abstract class GameController : Controller, IGameController, IController
	{
		public virtual void StartGame()
		{
			
		}

		public virtual void Pause(bool isPaused)
		{

		}

		public virtual void Stop()
		{
			
		}
	}
}
