/// <summary>
/// Passes each new slider value to its linked sound as playback speed.
/// </summary>
public class SpeedSliderScript : SliderBaseScript
{
    public override void OnValueChange(float value)
    {
        LinkedSound.SetSpeed(value);
    }
}
