/*
 * Two keyboard choices: Default has value zero and Numeric has value one.
 */
namespace Telbera.Cloud.General.Collection.Forms
{
    public enum WelralinKeyboard
    {
        Default,
        Numeric
    }
}
