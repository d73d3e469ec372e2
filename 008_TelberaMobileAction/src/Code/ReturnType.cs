namespace Telbera.MobileAction.Code
{
    /// <summary>
    /// The outcome of an attachment upload or a submit check.
    /// </summary>
    public enum ReturnType
    {
        Successful,
        Unsuccessful,
        AttachmentUpdate,
        Validated,
        NotValidated,
        OperationCompleted
    }
}
