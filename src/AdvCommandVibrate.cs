/*
 * A scenario command that vibrates the handheld device once when run. It reads six optional
 * argument cells first, then vibrates.
 */
using UnityEngine;
using Utage;

public class AdvCommandVibrate : AdvCommand
{
    public AdvCommandVibrate(StringGridRow row, AdvSettingDataManager setting)
        : base(row) {
    }
    public override void DoCommand(AdvEngine engine) {
        // Every argument is optional; an empty cell yields string.Empty, or 0 for the time in Arg6.
        string effectType = AdvParser.ParseCellOptional<string>(base.RowData, AdvColumnName.Arg1, string.Empty);
        string arg2 = AdvParser.ParseCellOptional<string>(base.RowData, AdvColumnName.Arg2, string.Empty);
        string arg3 = AdvParser.ParseCellOptional<string>(base.RowData, AdvColumnName.Arg3, string.Empty);
        string arg4 = AdvParser.ParseCellOptional<string>(base.RowData, AdvColumnName.Arg4, string.Empty);
        string arg5 = AdvParser.ParseCellOptional<string>(base.RowData, AdvColumnName.Arg5, string.Empty);
        float time = AdvParser.ParseCellOptional<float>(base.RowData, AdvColumnName.Arg6, 0f);
        // Unity's Handheld.Vibrate takes no duration or pattern, so the device's default vibration
        // is used.
        Handheld.Vibrate();
    }
}
