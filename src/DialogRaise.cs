/*
 * Announces a salary raise: on Start it sets the localized title and percent, lists a row with
 * each employee's head icon and current salary, sizes the background to the list, and only then
 * applies the raise through PlayerData, so the rows show salaries from before it.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
using UnityEngine.UI;
using GameAnalyticsSDK;
using System.Collections.Generic;

public class DialogRaise : MonoBehaviour
{
    [SerializeField]
    RectTransform ImgBack;
    [SerializeField]
    Text txtTitle;
    [SerializeField]
    Text txtContent;
    [SerializeField]
    Text txtPercent;
    [SerializeField]
    Text txtContentEN;
    [SerializeField]
    Text txtPercentEN;

    [SerializeField]
    Button btnConfirm;
    [SerializeField]
    SpecialText txtConfirm;

    [SerializeField]
    RectTransform EmployParent;
    [SerializeField]
    Transform EmployeeProty;

    readonly float SPACE_SIZE = 189f;
    readonly float MIN_SIZE = 344f;

	void Start () {
        InitUI();
	}

    void InitUI()
    {
        bool chn = Singleton<ConfigSaveFile>.Instance.IsChinese;
        
        txtTitle.text = chn ? "员工涨薪了!" : "Employees' salary raise!";
        txtTitle.fontSize = chn ? 70 : 50;
        // Only the text matching the language gets the percent, and the other language's content
        // text is hidden below.
        string info = ConstantData.EMPLOYEE_RAISE_PERCENT + "%";
        if (chn)
        {
            txtPercent.text = info;
        }
        else
        {
            txtPercentEN.text = info;
        }
        btnConfirm.onClick.AddListener(OnClickConfirm);

        InitEmploys();
        txtContent.gameObject.SetActive(chn);
        txtContentEN.gameObject.SetActive(!chn);
        Canvas.ForceUpdateCanvases();
    }

    void InitEmploys()
    {
        List<Stuff> list = Singleton<PlayerData>.Instance.CurrentData.stuffList;
        foreach (var item in list)
        {
            // Clones are activated explicitly, so each row shows even if the template is kept
            // inactive.
            Transform employ = Instantiate(EmployeeProty, EmployParent);
            employ.gameObject.SetActive(true);
            Image imgHead = employ.Find("imgHead").GetComponent<Image>();
            imgHead.sprite = Singleton<StuffManager>.Instance.GetHeadIcon(item.iconID);
            Text txtSalary = employ.Find("descSalary").GetComponent<Text>();
            txtSalary.text = Singleton<ConfigSaveFile>.Instance.IsChinese ? "当前月薪:" : "Salary:";
            Text txtDesc = txtSalary.transform.Find("txtTitle").GetComponent<Text>();
            txtDesc.text = Tools.FormatMoney(item.Salary, 0, false);
        }

        UpdateContent(list.Count);

        Singleton<PlayerData>.Instance.RaiseEmployee();
    }

    /// <summary>
    /// Background height is SPACE_SIZE plus the rows and the gaps between them, plus 36 scaled
    /// units for English, never below MIN_SIZE. Example: three 100-high rows with spacing 10 give
    /// 300 + 20 + 189 = 509. With no employees, -10 + 189 = 179 is raised to 344.
    /// </summary>
    void UpdateContent(int count)
    {
        // Layout is refreshed first so the row height and spacing read below are current.
        Canvas.ForceUpdateCanvases();
        var itemSize = count * EmployeeProty.GetComponent<RectTransform>().rect.height + (count - 1) * EmployParent.GetComponent<VerticalLayoutGroup>().spacing;
        var backSize = SPACE_SIZE + itemSize;
        if (!Singleton<ConfigSaveFile>.Instance.IsChinese)
        {
            backSize += 36f * Tools.GetScreenScaleTo1080();
        }
        backSize = backSize > MIN_SIZE ? backSize : MIN_SIZE;
        ImgBack.sizeDelta = new Vector2(ImgBack.rect.width, backSize);
    }

    void OnClickConfirm()
    {
        Singleton<AudioManager>.Instance.PlayClickAudio();
        Destroy(gameObject);
    }
}
