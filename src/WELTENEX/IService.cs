/*
 * Minimal service contract that requires only an Initialize method.
 */
namespace WELTENEX {
    public interface IService {
        void Initialize();
    }
}
