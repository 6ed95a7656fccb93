namespace Almevia.UserInterface
{
    /// <summary>
    /// User interface entry animations.
    /// </summary>
    public enum UserInterfaceEntryAnimation
    {
        /// <summary>
        /// NoAnimation is zero.
        /// </summary>
        NoAnimation,
        DialogueScalefromZero,
        DialogueSlidefromLeft
    }
}
