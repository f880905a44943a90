/*
 * UI element contract with an id, initialization, an update with elapsed time, open and close, and
 * a query for whether it is open.
 */
namespace WELTENEX {
    public interface IUiElement {
        int GetId();
        
        void Initialize();
        void UpdateElement(float dTime);
        
        void Open();
        void Close();
        
        bool IsOpen();
    }
}
