/// <summary>
/// Raycast layer masks. The map ground is on layer 10: EventToMoveCamera puts it there and
/// MoveCamera casts against the same mask.
/// </summary>
public enum EnumGameLayer
{
    MapLayer = 1 << 10,
}
