/*
 * A single chat bubble. Init binds its texture, name, time, text and read count, and links it to
 * its ChatManager. From then on, a left mouse click anywhere, or the next button, tells the
 * manager that input happened.
 */
using uTools;
using UnityEngine;
using UnityEngine.UI;

namespace Utage
{
    public class ChatWindow : MonoBehaviour
    {
        public RawImage chacterImage;
        public UguiNovelText chacterNameText;
        public UguiNovelText timeText;
        public UguiNovelText mainText;
        public UguiNovelText SeenNumText;

        public Button buttonNext;

        public ChatManager chatMgr;

        public void Init(AssetFile textureFile, string chacterName, string time, string text, string seenNumStr, ChatManager chatManager) {
            //登録。
            textureFile.AddReferenceComponet(this.gameObject);
            Debug.Log(textureFile.FileName);

            chacterImage.texture = textureFile.Texture;
            chacterNameText.text = chacterName;
            timeText.text = time;
            mainText.text = text;
            chatMgr = chatManager;

            // The read-count label is optional, so prefabs without it skip this step.
            if (SeenNumText != null) {
                SeenNumText.text = seenNumStr;
            }
        }

        public void nextText() {
            chatMgr.OnClick();
        }

        void Update() {

            // Every live bubble polls the mouse, so one click may call OnClick several times. Each
            // call only sets the same flag.
            if (Input.GetMouseButtonDown(0)) {
                chatMgr.OnClick();
            }
        }

    }

}
