/*
 * Shows server-driven dialogs in a uGUI panel instead of an alert dialog. Showing a dialog opens
 * the panel and fills the title, message and two button labels in Japanese or English, and any
 * button press hides the panel again after the base handling.
 */
using UnityEngine;
using UnityEngine.UI;
using static Cross.WebService.DialogJsonObject;
using Cross.Android;

public class ServerDataDialogUGUI : ServerDataDialogBase
{
    [SerializeField]
    protected GameObject root;
    [SerializeField]
    protected Text title;
    [SerializeField]
    protected Text message;
    [SerializeField]
    protected Text leftButtonText;
    [SerializeField]
    protected Text centerButtonText;

    public override bool UseAlertDialog
    {
        get
        {
            return false;
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    protected override void ShowDialog(DialogId dialogId, AlertDialog.Paramater paramater, DialogDto dialogDto)
    {
        base.ShowDialog(dialogId, paramater, dialogDto);
        root.SetActive(true);

        var dto = this.ActiveDialogDto;
        // With no active dialog data, the panel still opens but keeps its previous texts.
        if (dto == null) return;

        // The language follows the country code through Utility.Japanese, not the device language.
        if (Utility.Japanese)
        {
            title.text = dto.title;
            message.text = dto.message;
            leftButtonText.text = dto.leftText;
            centerButtonText.text = dto.centerText;
        }
        else
        {
            title.text = dto.titleEn;
            message.text = dto.messageEn;
            leftButtonText.text = dto.leftTextEn;
            centerButtonText.text = dto.centerTextEn;
        }
    }

    protected override void OnCommonButton(DialogButtonType buttonType, int _int, string _string)
    {
        base.OnCommonButton(buttonType, _int, _string);
        root.SetActive(false);
    }
}
