/*
 * Runs a chat-style message list. AddData shows the panel, adds a left or right bubble under
 * contents, and fills it with a rising read count. Once four or more bubbles are present, it sets
 * the content tween to move up. Each added message puts the manager back into waiting until a
 * bubble reports a click through OnClick. Close removes every bubble and hides the panel.
 */
using uTools;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;


namespace Utage
{
    public class ChatManager : MonoBehaviour
    {
        //親要素
        public Transform contents = null;

        // prefab
        public GameObject prefabMessageMe;
        public GameObject prefabMessageOther;

        bool isInput = false;

        // List
        private List<GameObject> itemList = new List<GameObject>();

        //既読数
        int currentSeen = 1;

        public void AddData(AssetFile textureFile, string chacterName, string time, string text, bool isMe) {
            Open();

            // 生成
            GameObject t_obj = isMe ? this.prefabMessageMe : this.prefabMessageOther;
            ChatWindow t_child = UtageToolKit.AddChildPrefab(contents, t_obj).GetComponent<ChatWindow>();


            //たま～～にSeenをいれる。
            currentSeen = UnityEngine.Random.Range(currentSeen + 1, currentSeen + 4);
            string seenStr = currentSeen.ToString();

            //但し、4コ以上いったら持ち上げる！！
            if (contents.childCount >= 4) {
                uTweenPosition t_scroll = contents.gameObject.GetComponent<uTweenPosition>();
                t_scroll.Reset();

                Vector3 to = new Vector3(
                                 contents.localPosition.x,
                                 contents.localPosition.y + 250, //最初のやつの大きさぶん上昇する。
                                 contents.localPosition.z
                             );


                // The tween runs from the current position to 250 units higher.
                t_scroll.from = contents.localPosition;
                t_scroll.to = to;
            }

            //初期化をする。ここでそれぞれの通知部分はコンポーネントを付けさせる。
            t_child.Init(textureFile, chacterName, time, text, seenStr, this);

            // Clearing the flag makes IsWaiting return true until the next click.
            isInput = false;
        }


        /// <summary>
        /// Close leaves currentSeen unchanged, so read counts keep rising after the panel is
        /// reopened.
        /// </summary>
        public void Close() {
            UtageToolKit.DestroyChildren(contents);
            itemList.Clear();
            this.gameObject.SetActive(false);
        }

        public void Open() {
            this.gameObject.SetActive(true);
        }

        public void OnClick() {
            isInput = true;
        }
        public bool IsWaiting() {
            return !isInput;
        }
    }

}
