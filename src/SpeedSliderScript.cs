public class SpeedSliderScript : SliderBaseScript
{
    public override void OnValueChange(float a)
    {
        LinkedSound.SetSpeed(a);
    }
}
