/*
 * Shows a salary raise notice with one card per employee, then applies the raise to player data.
 * InitUI sets the localized title and percent. InitEmployees clones the card template for each
 * entry in the staff list of the current save before calling RaiseEmployee, and the panel is
 * resized a moment later. Confirming only closes the dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DialogRaiseNew : MonoBehaviour
{
    [SerializeField]
    private Text txtTitle;
    [SerializeField]
    private Text txtContent;
    [SerializeField]
    private Text txtPercent;
    [SerializeField]
    private Text txtContentEN;
    [SerializeField]
    private Text txtPercentEN;
    [SerializeField]
    private Button btnConfirm;
    [SerializeField]
    private SpecialText txtConfirm;
    [SerializeField]
    private SlideablePanel EmployeeParent;
    [SerializeField]
    private EmpolyeeProty EmployeeProty;
    [SerializeField]
    private RectTransform PanelMask;

    // Start is called before the first frame update
    void Start()
    {
        InitUI();
    }

    private void InitUI()
    {
        bool isChinese = Singleton<ConfigSaveFile>.Instance.IsChinese;
        string title = isChinese ? "员工涨薪了!" : "Employees' salary raise!";
        txtTitle.text = title;
        txtTitle.fontSize = isChinese ? 52 : 42;
        string percent = ConstantData.EMPLOYEE_RAISE_PERCENT + "%";
        if (isChinese)
        {
            txtPercent.text = percent;
        }
        else
        {
            txtPercentEN.text = percent;
            // For English, the mask height is set to 480 and its width is kept.
            Vector2 mask = PanelMask.sizeDelta;
            PanelMask.sizeDelta = new Vector2(mask.x, 480);
        }
        txtContent.gameObject.SetActive(isChinese);
        txtContentEN.gameObject.SetActive(!isChinese);
        btnConfirm.onClick.AddListener(OnClickConfirm);
        txtConfirm.text = isChinese ? "知道了" : "Got it";

        InitEmployees();
    }

    private void InitEmployees()
    {
        List<Stuff> employees = Singleton<PlayerData>.Instance.CurrentData.stuffList;
        foreach (Stuff emp in employees)
        {
            EmpolyeeProty newEmp = Instantiate(EmployeeProty, EmployeeParent.transform);
            // Clones are activated explicitly, so the template itself can stay inactive.
            newEmp.gameObject.SetActive(true);
            newEmp.InitWithInfo(emp);
        }

        // Cards are initialized from the staff entries before the raise is applied to player data.
        Singleton<PlayerData>.Instance.RaiseEmployee();

        StartCoroutine(UpdateSize(employees.Count));
    }

    IEnumerator UpdateSize(int count)
    {
        // The horizontal size is updated after a 0.1-second delay rather than in the frame the
        // cards were created.
        yield return new WaitForSeconds(0.1f);

        EmployeeParent.UpdateHorizontalSize(count);
    }

    private void OnClickConfirm()
    {
        Singleton<AudioManager>.Instance.PlayClickAudio();

        Destroy(gameObject);
    }
}
