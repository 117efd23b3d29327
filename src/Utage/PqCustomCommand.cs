/*
 * Registers the Chat, ClearChat and Vibrate command ids with the scenario parser at boot. It also
 * owns the chat manager that those commands use, and closes that manager when the scenario is
 * cleared.
 */
namespace Utage
{
    /// <summary>
    /// カスタムコマンド処理
    /// </summary>
    public class PqCustomCommand : AdvCustomCommandManager
    {
        public ChatManager chatManager;

        /// 起動時の初期化
        public override void OnBootInit() {
            // The handler is attached to a static parser event.
            AdvCommandParser.OnCreateCustomCommnadFromID += CreateCustomCommnadFromID;
        }

        //カスタムコマンドの処理
        private void CreateCustomCommnadFromID(string id, StringGridRow row, AdvSettingDataManager dataManger, ref AdvCommand command) {
            // Ids not listed here leave the command reference unchanged.
            switch (id) {
            case "Chat":
                command = new AdvCommandChat(row, dataManger);
                break;
            case "ClearChat":
                command = new AdvCommandClearChat(row, dataManger);
                break;
            case "Vibrate":
                command = new AdvCommandVibrate(row, dataManger);
                break;
            }
        }

        /// シナリオを切り替えた時の初期化
        public override void OnClear() {
            // Removes all chat bubbles and hides the panel when the scenario changes.
            chatManager.Close();
        }
    }

}
