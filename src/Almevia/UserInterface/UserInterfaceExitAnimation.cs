namespace Almevia.UserInterface
{
    /// <summary>
    /// User interface exit animations.
    /// </summary>
    public enum UserInterfaceExitAnimation
    {
        /// <summary>
        /// NoAnimation is zero.
        /// </summary>
        NoAnimation,
        DialogueScaletoZero,
        DialogueSlidetoRight
    }
}
