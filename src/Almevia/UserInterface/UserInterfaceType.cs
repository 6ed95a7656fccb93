namespace Almevia.UserInterface
{
    /// <summary>
    /// How a screen stands among the others: a pop-up opens over the screen below it, which stays
    /// on RYUserInterfaceManager's stack; a complete screen replaces every screen under it.
    /// </summary>
    public enum UserInterfaceType
    {
        PopUpUI,
        CompleteUI
    }
}
