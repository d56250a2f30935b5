// Stand-in for the Android status-bar plugin: there is no status bar here, it only keeps the state it is given.
public static class AndroidStatusBar
{
    public enum States { Visible, TranslucentOverContent }
    public static States statusBarState { get; set; } = States.Visible;
}
