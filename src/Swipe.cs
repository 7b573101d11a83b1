public enum Swipe {
    /// <summary>
    /// None is the zero value, so an unset Swipe reads as no gesture.
    /// </summary>
    None,
    Up,
    Down,
    Left,
    Right,
    UpLeft,
    UpRight,
    DownLeft,
    DownRight,
    Tap
}
