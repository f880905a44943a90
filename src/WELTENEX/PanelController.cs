namespace WELTENEX
{
	/// <summary>
	/// A UI panel identified by its UiPanel; panels open and close at once, without transitions.
	/// </summary>
	public class PanelController : UiElement, IPanelController
	{
		public UiPanel Panel;
		public int Layer;

		public override int GetId()
		{
			return (int)Panel;
		}

		public int GetLayer()
		{
			return Layer;
		}

		/// <summary>
		/// The data is not used by the base panel.
		/// </summary>
		public virtual void Open(object data)
		{
			Open();
		}

		public bool IsInTransition()
		{
			return false;
		}
	}
}
