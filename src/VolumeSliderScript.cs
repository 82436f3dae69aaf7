public class VolumeSliderScript : SliderBaseScript
{
    public override void OnValueChange(float a)
    {
        LinkedSound.SetVolume(a);
    }
}
