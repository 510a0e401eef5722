/*
 * Shows one boot amount and one maximum limit in text fields. When its Enter button is clicked, it
 * posts a "BootAmountSelected" notification carrying both values, read from the texts at click
 * time.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class BootAmountHandler : MonoBehaviour
{    
    public Text TxtBootAmount,TxtMaxLimitAmount;
    public Button  BtnEnter;

    void Start()
    {
        BtnEnter.onClick.AddListener(() => 
        {
            Dictionary<string, string> ReponseInfo = new Dictionary<string, string>();
            ReponseInfo.Add("BOOTAMOUNT",TxtBootAmount.text);
            ReponseInfo.Add("MAXLIMIT",TxtMaxLimitAmount.text);
            this.PostNotification("BootAmountSelected", ReponseInfo);
        });
    }

    public void SetBootAmountData(string BootAmount,string MaxLimit)
    {
        TxtBootAmount.text = BootAmount;
        TxtMaxLimitAmount.text = MaxLimit;
    }
}
