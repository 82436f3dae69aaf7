/// <summary>
/// A single static sound volume, starting at 1, readable and writable anywhere.
/// </summary>
public static class MSound
{
    public static float volume = 1;
}
