using UnityEngine;

namespace AnimationOrTween
{
// Whether the tween will be enabled after playing or disabled
public enum DisableCondition
{
    /// <summary>
    /// Values are signed so they line up with Direction: negative for reverse, positive for
    /// forward.
    /// </summary>
    DisableAfterReverse = -1,
    DoNotDisable = 0,
    DisableAfterForward = 1,
}

// Whether the tween will be enabled before playing or disabled
public enum EnableCondition
{
    /// <summary>
    /// Zero leaves the tween's enabled state unchanged before playing.
    /// </summary>
    DoNothing = 0,
    EnableThenPlay = 1,
}


// Direction that the tween plays
public enum Direction
{
    /// <summary>
    /// Toggle is zero, between the signed forward and reverse values.
    /// </summary>
    Reverse = -1,
    Toggle = 0,
    Forward = 1,
}
}
