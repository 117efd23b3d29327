/*
 * A scenario command that posts one chat message. The constructor reads the row's cells once.
 * DoCommand hands the message to the ChatManager it reaches through the engine's PqCustomCommand
 * child, and Wait keeps the scenario paused while that manager reports it is waiting. Wait uses
 * the manager stored by DoCommand.
 */
using Utage;

public class AdvCommandChat : AdvCommand
{
    private ChatManager chatManager;
    private string chacterName;
    private string iconFile;
    private string time;
    private string text;
    private bool isMe;
    public AdvCommandChat(StringGridRow row, AdvSettingDataManager dataManager)
        : base(row) {
        // Arg1 name, Arg2 icon file, Arg3 time, Arg4 whether the player sent it, Text the message.
        this.chacterName = AdvParser.ParseCellOptional<string>(row, AdvColumnName.Arg1, string.Empty);
        this.iconFile = AdvParser.ParseCellOptional<string>(row, AdvColumnName.Arg2, string.Empty);
        this.time = AdvParser.ParseCellOptional<string>(row, AdvColumnName.Arg3, string.Empty);
        // Arg4 defaults to false, so a row without it adds the message as someone else's.
        this.isMe = AdvParser.ParseCellOptional<bool>(row, AdvColumnName.Arg4, false);
        this.text = AdvParser.ParseCellOptional<string>(row, AdvColumnName.Text, string.Empty);
    }
    public override void DoCommand(AdvEngine engine) {
        //先ずはチャットデータの取得。
        this.chatManager = engine.GetComponentInChildren<PqCustomCommand>().chatManager;
        this.chatManager.AddData(AssetFileManager.GetFileCreateIfMissing(iconFile), chacterName, time, text, isMe);
    }

    //クリックされるまで次へ進まない。
    public override bool Wait(AdvEngine engine) {
        return this.chatManager.IsWaiting();
    }
}
