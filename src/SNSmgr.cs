/*
 * Opens web pages through Application.OpenURL: a fixed site link, plus Twitter and LINE share
 * pages that carry the same message.
 */
using UnityEngine;
using System.Text;

public class SNSmgr : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    

    public void gotoLink()
    {
        Application.OpenURL("http://story-game.example");
    }

    public void shareFB()
    {

    }

    //Twitter投稿用→
    public void postUpdateTW()
    {
        // The Japanese message is escaped as UTF-8 before it is appended, so it survives in the
        // query string.
        Application.OpenURL("http://twitter.com/share?text=" +
            WWW.EscapeURL("運命を、信じる？「魂の交渉屋とボクの物語」story-game.example", Encoding.UTF8));
    }
    //Twitter投稿用←

    //line投稿用→
    public void shareLine()
    {
        Application.OpenURL("http://line.naver.jp/R/msg/text/?" +
           WWW.EscapeURL("運命を、信じる？「魂の交渉屋とボクの物語」story-game.example", Encoding.UTF8));
    }
    //line投稿用←

}
