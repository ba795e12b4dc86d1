/*
 * Adds a stage condition to the server dialog check: when the base check fails, a Stage-type
 * condition passes only if its value equals this object's serialized stage, and other types keep
 * the base result.
 */
using UnityEngine;
using static Cross.WebService.DialogJsonObject;
using Cross.Android;

public class ServerDataDialogStage : ServerDataDialogBase
{
    [SerializeField]
    protected int stage;

    public override bool JudgeDialogIfType(DialogIfType ifType, int ifValue, int interval, DialogIncentiveType incentiveType, int incentiveValue)
    {
        var check = base.JudgeDialogIfType(ifType, ifValue, interval, incentiveType, incentiveValue);
        if (check)
        {
            return check;
        }

        switch (ifType)
        {
            case DialogIfType.Stage:
                {
                    check = ifValue == stage;
                }
                break;
        }

        return check;
    }
}
