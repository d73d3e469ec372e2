/*
 * Kinds of switch value, with implicit integers from Yes as 0 to Default as 12.
 */
namespace Telbera.Common.Controls;

public enum SwitchValueType
{
    Yes,
    No,
    None,
    YesOrNo,
    Neutral,
    On,
    Off,
    True,
    False,
    Positive,
    Negative,
    Either,
    Default
}
