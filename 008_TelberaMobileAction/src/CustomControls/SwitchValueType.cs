namespace Telbera.MobileAction.CustomControls;

/// <summary>
/// Member order sets each underlying integer value, so persisted values depend on keeping this
/// order.
/// </summary>
public enum SwitchValueType
{
    Yes,
    No,
    None,
    YesOrNo,
    Neutral
}
