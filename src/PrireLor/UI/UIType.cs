namespace PrireLor.UI
{
    /// <summary>
    /// The layers of the UI root, from the bottom up; UIMgr puts each window under its layer.
    /// </summary>
    public enum UIType
    {
        SceneUI,
        WindowUI,
        TopUI,
        WarningUI,
    }
}
