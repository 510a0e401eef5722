/*
 * Fills its own object with boot amount cells. Enabling subscribes to GetBootAmountList and posts
 * that notification, which runs Generatelist. Generatelist destroys the cells from the last run,
 * creates twenty cells each set to 100 and 25000, and then posts BootAmountPopup.dataRecive.
 */
using JsonData;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;
public class BootAmountSetter : MonoBehaviour
{
    public const string GetBootAmountList = "GetBootAmountList";
    public GameObject CellPrefab;
    public GameObject Content;
    private int columCount = 1;
    private int rowCount;
    private int itemCount;
    private int ContentHeight;
    private List<GameObject> list = new List<GameObject>();
    private JsonUtils.AvtarPojo[] AvtarData;
    private void OnEnable()
    {
        this.AddObserver(Generatelist, BootAmountSetter.GetBootAmountList);
        this.PostNotification(BootAmountSetter.GetBootAmountList);
    }

    private void OnDisable()
    {
        this.RemoveObserver(Generatelist, BootAmountSetter.GetBootAmountList);
    }

    /// <summary>
    /// Cells from an earlier call are destroyed and the list emptied first, so repeated
    /// notifications replace the cells rather than add to them.
    /// </summary>
    public void Generatelist(object sender, object args)
    {
        if (list.Count > 0)
        {
            for (int i = 0; i < list.Count; i++)
            {
                Destroy(list[i]);
            }
        }

        list.Clear();
        JsonUtils.CommonUserData CommonData = PlayerConfig.GetCommonUserData();
        JsonUtils.AvtarPojo[] AvtarData = CommonData.AvatarImage;

        itemCount = AvtarData.Length;
        for (int i = 0; i < 20; i++)
        {
            // Parenting with worldPositionStays false keeps the prefab's local layout under this
            // object.
            GameObject cell = Instantiate(CellPrefab);
            cell.transform.SetParent(this.gameObject.transform, false);
            BootAmountHandler Handler = cell.GetComponent<BootAmountHandler>();
            Handler.SetBootAmountData("100","25000");
            list.Add(cell);
        }
        this.PostNotification(BootAmountPopup.dataRecive);
    }
}
