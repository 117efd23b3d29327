/*
 * A button target that starts the configured chapter URL at its start label.
 */
using UnityEngine;

[AddComponentMenu("Utage/TemplateUI/StartChapter")]
public class UtageUguiStartChapter : MonoBehaviour {
    public UtageUguiTitlePQ title;
    public string chapterUrl;
    public string startLabel;

    public void OpenChapter() {
        title.OnTapStartCapter(chapterUrl, startLabel);
    }
}
