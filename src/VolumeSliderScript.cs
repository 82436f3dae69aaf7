/// <summary>
/// Passes each new slider value to its linked sound as volume.
/// </summary>
public class VolumeSliderScript : SliderBaseScript
{
    public override void OnValueChange(float value)
    {
        LinkedSound.SetVolume(value);
    }
}
