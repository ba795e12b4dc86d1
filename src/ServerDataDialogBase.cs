/*
 * On enable, requests the notice list from the web service and, in its callback, shows the first
 * entry that JudgeDialogIfType accepts, with texts in Japanese or English depending on
 * Utility.Japanese. The chosen entry stays as the active notice until a button handler runs.
 * OnLeftButton and OnCenterButton act on that entry and then clear it. Subclasses can widen the
 * condition check, change how a notice is shown, or add button actions.
 */
using UnityEngine;
using Cross.WebService;
using static Cross.WebService.DialogJsonObject;
using Cross.Android;

/// <summary>
/// Loads the service's notices when enabled and shows the first whose if-type holds.
/// </summary>
public class ServerDataDialogBase : MonoBehaviour
{
    /// <summary>
    /// Set by ShowDialog and cleared by OnCommonButton; while it is null, both button handlers do
    /// nothing.
    /// </summary>
    private DialogDto activeDialogDto;

    public virtual bool UseAlertDialog
    {
        get
        {
            return true;
        }
    }

    protected DialogDto ActiveDialogDto
    {
        get { return activeDialogDto; }
    }

    protected virtual void OnEnable()
    {
        Cross.WebService.Service.LoadDialog(m =>
        {
            if (m == null || m.list == null) return;

            foreach (var dto in m.list)
            {
                if (dto != null && JudgeDialogIfType((DialogIfType)dto.ifType, dto.ifValue, dto.interval, (DialogIncentiveType)dto.incentiveType, dto.incentiveValue))
                {
                    var paramater = new AlertDialog.Paramater();
                    paramater.title = Utility.Japanese ? dto.title : dto.titleEn;
                    paramater.message = Utility.Japanese ? dto.message : dto.messageEn;
                    paramater.leftText = Utility.Japanese ? dto.leftText : dto.leftTextEn;
                    paramater.centerText = Utility.Japanese ? dto.centerText : dto.centerTextEn;
                    // Only the first matching entry is shown, because the return ends the loop, so
                    // list order sets priority.
                    ShowDialog((DialogId)dto.id, paramater, dto);
                    return;
                }
            }
        });
    }

    /// <summary>
    /// A version-up notice holds while this app's version code is below its value.
    /// </summary>
    public virtual bool JudgeDialogIfType(DialogIfType ifType, int ifValue, int interval, DialogIncentiveType incentiveType, int incentiveValue)
    {
        // Example: with ifValue 12 and VersionCode 10 the notice shows; at version code 12 or
        // above it is skipped. The interval and incentive arguments are not used here.
        return ifType == DialogIfType.VersionUp && Utility.VersionCode < ifValue;
    }

    protected virtual void ShowDialog(DialogId dialogId, AlertDialog.Paramater paramater, DialogDto dialogDto)
    {
        activeDialogDto = dialogDto;
        // The entry is recorded even when UseAlertDialog is false, so a subclass that shows its
        // own view still gets working button handlers.
        if (UseAlertDialog) AlertDialog.Show(paramater);
    }

    public void OnLeftButton()
    {
        if (activeDialogDto == null) return;
        OnCommonButton((DialogButtonType)activeDialogDto.leftButtonType, activeDialogDto.leftButtonInt, activeDialogDto.leftButtonString);
    }

    public void OnCenterButton()
    {
        if (activeDialogDto == null) return;
        OnCommonButton((DialogButtonType)activeDialogDto.centerButtonType, activeDialogDto.centerButtonInt, activeDialogDto.centerButtonString);
    }

    protected virtual void OnCommonButton(DialogButtonType buttonType, int _int, string _string)
    {
        switch (buttonType)
        {
            case DialogButtonType.Url:
                Application.OpenURL(_string);
                break;
            case DialogButtonType.ApplicationQuit:
                Application.Quit();
                break;
        }
        // Cleared after every button type, including types with no action here, so a second press
        // does nothing.
        activeDialogDto = null;
    }
}
