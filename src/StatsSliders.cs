using UnityEngine;
using UnityEngine.UI;

//a script class to handle all progress bars
[System.Serializable]
public class StatsSliders
{
    /// <summary>
    /// These are Image components, not UI Slider components.
    /// </summary>
    public Image carsSlider, bikesSlider, civiliansSlider, gangsterSlider, progressSlider, policeSlider;
}
