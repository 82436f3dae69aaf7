/// <summary>
/// A single static music volume, starting at 1, readable and writable anywhere.
/// </summary>
public static class MMusic
{
    public static float volume = 1;
}
