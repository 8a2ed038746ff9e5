/*
 * Colours a scrollbar's fill image and handle by the scrollbar's value and keeps the fill amount
 * equal to that value. OnEnable applies both, so the display matches the value when shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollBarForegroundChange : MonoBehaviour {

    public Image foreGroundImage;
    public Scrollbar scrollBar;
    public Image handleImage;

	void OnEnable ()
    {

        SetImageColor(scrollBar.value);
        OnScrollBarValueChange();
	}

    public void OnScrollBarValueChange()
    {
        foreGroundImage.fillAmount = scrollBar.value;
        SetImageColor(scrollBar.value);
    }

    private void SetImageColor(float sliderValue)
    {
        // The bands are: up to 0.3 green, above 0.3 up to 0.6 yellow, and above that red. So 0.45
        // gives yellow.
        if (sliderValue <= 0.3f)
        {
            foreGroundImage.color = Color.green;
            handleImage.color = Color.green;
        }

        else if (sliderValue > 0.3f && sliderValue <= 0.6f)
        {
            foreGroundImage.color = Color.yellow;
            handleImage.color = Color.yellow;
        }

        else
        {
            foreGroundImage.color = Color.red;
            handleImage.color = Color.red;
        }
    }
}
