/*
 * Input behaviour that receives its InputController on initialization and updates with elapsed
 * time.
 */
namespace WELTENEX
{
    public interface IInputBehaviour
    {
        void Initialize(InputController controller);
        void UpdateBehaviour(float dTime);
    }
}
