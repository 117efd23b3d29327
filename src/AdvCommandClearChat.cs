/*
 * A scenario command that, when run, closes the chat panel held by the engine's custom command
 * manager.
 */
using Utage;

public class AdvCommandClearChat : AdvCommand
{
    private ChatManager chatManager;
    public AdvCommandClearChat(StringGridRow row, AdvSettingDataManager dataManager)
        : base(row) {
    }
    public override void DoCommand(AdvEngine engine) {
        //先ずはチャットデータの取得。
        this.chatManager = engine.GetComponentInChildren<PqCustomCommand>().chatManager;
        this.chatManager.Close();
    }



}
