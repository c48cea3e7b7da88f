/// <summary>
/// Compared with User.GetCurMapType(), so the values are User.MapType's.
/// </summary>
public enum EnumMapType
{
    HomeMap = User.MapType.HOME,
}
