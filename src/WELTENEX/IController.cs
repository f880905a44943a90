/*
 * Base controller lifecycle: initialize, update with elapsed time, and reset.
 */
namespace WELTENEX {
    public interface IController {
        void Initialize();
        void UpdateController(float dTime);
        void Reset();
    }
}
