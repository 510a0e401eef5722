/*
 * Lets the player pick a boot amount on a slider whose range and step come from the first boot
 * setting in the common data. Start wires the buttons and builds a row of labelled ticks, one per
 * step from minimum to maximum, and releasing the slider snaps it to a step. OK stores a positive
 * value in the player config, hides the popup and raises the static BootAmountSeleted event.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;

public class BootAmountPopup : MonoBehaviour
{
    public const string dataRecive = "dataRecive";

    public delegate void delegate_SelectBootAmount();
    public static event delegate_SelectBootAmount BootAmountSeleted;

    public Button btnClose, ButtonOk;
    [Header("Slider Properties")]
    public Text Text_BootAmount;
    
    public Slider SelectionSlider;
    public GameObject SliderHandle, MeasurementTape, ScalBarParent;

    public decimal BootDiffrence;
    
    private void OnEnable()
    {
        this.AddObserver(DataGet, BootAmountPopup.dataRecive);
    }

    private void OnDisable()
    {
          this.RemoveObserver(DataGet, BootAmountPopup.dataRecive);
    }

    public void ShowSettingPopup()
    {
        this.gameObject.SetActive(true);
    }

    public void HideBootAmountPopup()
    {
        gameObject.SetActive(false);
        this.PostNotification("HideMainOverlay");

    }

    void Start()
    {
        btnClose.onClick.AddListener(() =>
        {
            HideBootAmountPopup();
        });

        ButtonOk.onClick.AddListener(() =>
        {
            PlayGameWithSeletedBootAmount();
        });

        SetupSliderRange();
    }

    public void PlayGameWithSeletedBootAmount()
    {
        // A value of zero or less leaves the popup open and raises no event.
        if (SelectionSlider.value > 0)
        {
            PlayerConfig.SetCustomBootAmount(SelectionSlider.value.ToString());
            this.HideBootAmountPopup();
            BootAmountSeleted();
        }
    }

    public void SliderButtonUp()
    {
        decimal SliderValue = (decimal)SelectionSlider.value;
        // Snaps to the nearest multiple of BootDiffrence counted from zero. With a step of 50, 137
        // gives 150, and 125 gives 100 because decimal Math.Round rounds halves to even.
        decimal roundVal = Math.Round(SliderValue / BootDiffrence) * BootDiffrence;
        SelectionSlider.value = (int)roundVal;
        Text_BootAmount.text = "Boot Amount :" + SelectionSlider.value;
    }

    public void SetupSliderRange()
    {
        JsonData.JsonUtils.CommonUserDataPojo Data = PlayerConfig.GetCommonData();
        JsonData.JsonUtils.Bootsetting[] Bootsettingdata = Data.bootsetting;
        SelectionSlider.minValue = (float)Convert.ToDecimal(Bootsettingdata[0].MinBoot);
        SelectionSlider.maxValue = (float)Convert.ToDecimal(Bootsettingdata[0].MaxBoot);
        BootDiffrence = Convert.ToDecimal(Bootsettingdata[0].Differance);

        decimal counter = Convert.ToDecimal(SelectionSlider.minValue);

        while (counter <= Convert.ToDecimal(SelectionSlider.maxValue))
        {
            // Moving the slider to each tick value puts the handle there, so its x position
            // becomes the tick's x.
            SelectionSlider.value = (float)counter;
            GameObject newMeasurementTapeObject = Instantiate(MeasurementTape, ScalBarParent.transform, false);
            newMeasurementTapeObject.transform.position = new Vector2(SliderHandle.transform.position.x, ScalBarParent.transform.position.y);
            newMeasurementTapeObject.transform.GetChild(0).GetComponent<Text>().text = counter.ToString();
            counter += BootDiffrence;
        }
        // Resets to the minimum after the ticks are laid out, so the slider and label start there.
        SelectionSlider.value = SelectionSlider.minValue;
        Text_BootAmount.text = "Boot Amount :" + SelectionSlider.value;
    }

    public void DataGet(object sender, object args)
    {

    }

}
