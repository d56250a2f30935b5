// Stand-in for the Android status-bar plugin: there is no status bar here, it only keeps the state it is given.
public static class AndroidStatusBar
{
    public enum States { Unknown, Visible, VisibleOverContent, TranslucentOverContent, Hidden }
    public static States statusBarState { get; set; } = States.Visible;
}
