/*
 * Base for slider behaviours: Start caches the Slider and sends each value change to the virtual
 * OnValueChange. Overrides of Start must call base.Start.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Slider))]
public class SliderBaseScript : MonoBehaviour
{
   
    [SerializeField]
    protected SoundBaseScript LinkedSound;

    protected Slider _slider;
    
    protected virtual void Start()
    {
        _slider = GetComponent<Slider>();
        _slider.onValueChanged.AddListener(OnValueChange);
    }

    public virtual void OnValueChange(float value)
    {
        
    }

}
