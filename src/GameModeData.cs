/// <summary>
/// The mode chosen in the level select; the character layers read it to pick their item list and
/// the prefix of their saved keys.
/// </summary>
public static class GameModeData
{
    public enum BinaryOption { A, B }

    public static BinaryOption Level { get; set; } = BinaryOption.A;
}
