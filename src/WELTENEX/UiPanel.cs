/*
 * Enumerates the UI panels; None is the first member, so it is the default value.
 */
namespace WELTENEX {
    public enum UiPanel {
        None,
        Ready,
        InGame,
        GameOver,
        Pause,
        Settings,
        HighScore,
        DecisionPopup
    }
}
