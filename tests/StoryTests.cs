/*
 * Each test starts from a launch on the title screen and walks the player's path by clicking,
 * typing, composing and swiping. It then checks the printed screen dump, the "sound:", "scene:"
 * and "open URL:" lines, and the saved values. The name, gender and launch count live in ES2,
 * while scores and sound settings live in PlayerPrefs. Gender is kept in both stores, as J6
 * checks.
 */
using UnityEngine;
using Xunit;

/// <summary>The "Story" scene: title, character creation, gate and home screens (J1–J14).</summary>
public class StoryTests : GameTest
{
    [Fact]
    public void J1_LaunchHandsOverToStoryShowingTheTitle()
    {
        Assert.Equal("Story", Application.loadedLevelName);
        string canvas = Show("Canvas");
        Assert.Contains("TitleScreen", canvas);
        Assert.DoesNotContain("05_Home", canvas);
    }

    [Fact]
    public void J2_TitleTapOpensCreationOrHomeAndCountsLaunches()
    {
        // The count reads 0 after the first launch and 1 after one Relaunch.
        Assert.Equal(0, ES2.Load<int>("PlayedTime"));
        Play("click Canvas/TitleScreen/Start");
        Assert.Contains("CharaCreateScreen", Show("Canvas"));
        // Once a name and gender are saved, the next title tap goes to the home screen instead of
        // character creation.
        ES2.Save("hana", "playerName");
        ES2.Save(0, "isMale");
        Relaunch();
        Assert.Equal(1, ES2.Load<int>("PlayedTime"));
        Play("click Canvas/TitleScreen/Start");
        var user = Object.FindObjectOfType<UserInforMgr>();
        Assert.Equal("hana", user.playerName);
        Assert.False(user.isMale);
        Assert.Contains("05_Home", Show("Canvas"));
    }

    [Fact]
    public void J3_ConfirmEnabledOnlyForAValidName()
    {
        Play("click Canvas/TitleScreen/Start", "type Canvas/CharaCreateScreen/NameInput たろう");
        Assert.DoesNotContain("interactable=false", Show("Canvas/CharaCreateScreen/Confirm"));
        // These names are rejected: empty, containing a space, eleven letters, and ending in the
        // private-use character U+E000. Ten letters is accepted.
        foreach (string bad in new[] { "", "たろう じろう", "abcdefghijk", "a\uE000" })
        {
            Play("type Canvas/CharaCreateScreen/NameInput " + bad);
            Assert.Contains("interactable=false", Show("Canvas/CharaCreateScreen/Confirm"));
        }
        Play("type Canvas/CharaCreateScreen/NameInput abcdefghij");
        Assert.DoesNotContain("interactable=false", Show("Canvas/CharaCreateScreen/Confirm"));
    }

    [Fact]
    public void J4_ImePreviewShowsWhileComposing()
    {
        // While composing, the preview text and box are shown and the placeholder is blanked. An
        // empty compose hides the preview by scaling it to zero.
        Play("click Canvas/TitleScreen/Start", "compose たろ");
        Assert.Contains("ImeText pos=(0, -50, 0) text=\"たろ\"", Show("Canvas/CharaCreateScreen"));
        Assert.Contains("ImeBox pos=(0, -40, 0)", Show("Canvas/CharaCreateScreen"));
        Assert.Contains("Placeholder text=\"\"", Show("Canvas/CharaCreateScreen"));
        Play("compose");
        Assert.Contains("ImeText pos=(0, -50, 0) scale=(0, 0, 0)", Show("Canvas/CharaCreateScreen"));
    }

    [Fact]
    public void J5_GenderPickFlipsThePreviewAndLocksTheButtons()
    {
        // Switching from the boy preview to Female rotates the character and locks all three
        // buttons. The sprite swaps by 0.4 seconds and the buttons unlock by 0.8 seconds.
        Play("click Canvas/TitleScreen/Start", "type Canvas/CharaCreateScreen/NameInput hana", "click Canvas/CharaCreateScreen/Female");
        string during = Show("Canvas/CharaCreateScreen");
        Assert.Contains("Male color=RGBA(0.5, 0.5, 0.5, 1) interactable=false", during);
        Assert.Contains("Female interactable=false", during);
        Assert.Contains("Confirm interactable=false", during);
        Assert.Contains("Chara rot=(0, 5, 0) sprite=chara_boy", during);
        Play("wait 0.4");
        Assert.Contains("sprite=chara_girl", Show("Canvas/CharaCreateScreen/Chara"));
        Play("wait 0.4");
        string after = Show("Canvas/CharaCreateScreen");
        Assert.Contains("Chara sprite=chara_girl", after);
        Assert.DoesNotContain("interactable=false", after);
    }

    [Fact]
    public void J6_ConfirmShowsTheGateAndSavesTheCharacter()
    {
        // The wait lets the flip finish so Confirm is enabled again.
        string played = Play("click Canvas/TitleScreen/Start", "type Canvas/CharaCreateScreen/NameInput hana",
            "click Canvas/CharaCreateScreen/Female", "wait 1", "click Canvas/CharaCreateScreen/Confirm");
        Assert.Contains("sound: op_girl", played);
        string gate = Show("Canvas/introScr");
        Assert.Contains("Image_Lady sprite=icon_girl_on", gate);
        Assert.Contains("Image_Man color=RGBA(0.5, 0.5, 0.5, 1) sprite=icon_boy_off", gate);
        Assert.Contains("Name text=\"hana\"", gate);
        Assert.Contains("Chara sprite=chara_girl", gate);
        // A female choice is stored as 0 in both PlayerPrefs and ES2.
        Assert.Equal(0, PlayerPrefs.GetInt("isMale", -1));
        Assert.Equal("hana", ES2.Load<string>("playerName"));
        Assert.Equal(0, ES2.Load<int>("isMale"));
    }

    [Fact]
    public void J6_NoOpeningBgmWhenBgmIsOff()
    {
        PlayerPrefs.SetInt("isBgmOn", 0);
        Relaunch();
        string played = Play("click Canvas/TitleScreen/Start", "type Canvas/CharaCreateScreen/NameInput taro", "click Canvas/CharaCreateScreen/Confirm");
        Assert.DoesNotContain("op_boy", played);
    }

    [Fact]
    public void J7_SoundSettingsShowFlipAndSave()
    {
        // The dump shows the current state. Tapping Off turns SE on, and the click sound plays
        // because SE is now on. Tapping On turns it off silently.
        PlayerPrefs.SetInt("isSeOn", 0);
        Home();
        Assert.Contains("Off", Show("Canvas/05_Home/SE"));
        Assert.Contains("sound: se_click", Play("click Canvas/05_Home/SE/Off"));
        Assert.Equal(1, PlayerPrefs.GetInt("isSeOn"));
        Assert.DoesNotContain("sound:", Play("click Canvas/05_Home/SE/On"));
        Assert.Equal(0, PlayerPrefs.GetInt("isSeOn"));
        Play("click Canvas/05_Home/BGM/On");
        Assert.Equal(0, PlayerPrefs.GetInt("isBgmOn"));
        Assert.Contains("Off", Show("Canvas/05_Home/BGM"));
    }

    [Fact]
    public void J7_TwoTapsOnSeLeaveItOnSavedAndShown()
    {
        // Starting from SE on, the two taps turn it off and then back on.
        Home();
        Play("click Canvas/05_Home/SE/On", "click Canvas/05_Home/SE/Off");
        Assert.Equal(1, PlayerPrefs.GetInt("isSeOn"));
        Assert.Equal("SE\n  On\n", Show("Canvas/05_Home/SE").Replace("\r", ""));
    }

    [Fact]
    public void J8_NewEndingMarkOpensNewEndingOnce()
    {
        // The first home visit with all ten scores at 270 shows no mark, but the next launch shows
        // it. Opening it sets FlagOn to 1, and the mark is gone on the launch after.
        AllChaptersHappy();
        Home();
        Assert.Contains("no active object", Show("Canvas/05_Home/NewMark"));
        Relaunch();
        Play("click Canvas/TitleScreen/Start");
        Assert.Contains("Mark interactable=false", Show("Canvas/05_Home/NewMark"));
        Assert.Contains("scene: NewEnding1", Play("click Canvas/05_Home/NewMark", "wait 0.1"));
        Assert.Equal(1, PlayerPrefs.GetInt("FlagOn"));
        Relaunch();
        Play("click Canvas/TitleScreen/Start");
        Assert.Contains("no active object", Show("Canvas/05_Home/NewMark"));
    }

    [Fact]
    public void J9_ChapterMenuClampsSumsAndUnlocks()
    {
        // Home clamps 300 to 270 and -5 to 0 and stores the total 270+0+100 = 370. The ending
        // stays closed until ten scores of 270 make 2700.
        PlayerPrefs.SetInt("score11", 300);
        PlayerPrefs.SetInt("score12", -5);
        PlayerPrefs.SetInt("score21", 100);
        Home();
        Assert.Equal(270, PlayerPrefs.GetInt("score11"));
        Assert.Equal(0, PlayerPrefs.GetInt("score12"));
        Assert.Equal(370, PlayerPrefs.GetInt("TotalScoreFinal"));
        Assert.Contains("Ending sprite=ending_close interactable=false", Show("Canvas/05_Home/Chapters"));
        Play("click Canvas/05_Home/Chapters/Tab2");
        string tab = Show("Canvas/05_Home/Chapters");
        Assert.Contains("Wa21", tab);
        Assert.Contains("Wa22", tab);
        Assert.DoesNotContain("Wa11", tab);
        AllChaptersHappy();
        Home();
        Assert.Equal(2700, PlayerPrefs.GetInt("TotalScoreFinal"));
        Assert.Contains("Ending sprite=ending_open", Show("Canvas/05_Home/Chapters"));
    }

    [Fact]
    public void J10_StartChapterShowsLoadingThenLoadsTheGendersScene()
    {
        Home(male: false);
        // The Loading panel shows first, and the female scene loads within 0.2 seconds.
        Play("click Canvas/05_Home/Chapters/Tab1", "click Canvas/05_Home/Chapters/Wa11");
        Assert.Contains("Loading", Show("Canvas/05_Home"));
        Assert.Contains("scene: BRINEBEX PQ 11 f", Play("wait 0.2"));
    }

    [Fact]
    public void J11_ResultsShowEndingsMarkersAndOverallIcon()
    {
        // A score of 270 with two good answers gives end_happy and a marker at y = -60 + 2×40 =
        // 20. A score of 150 gives normal. The male icon is bad for a total of 420.
        PlayerPrefs.SetInt("score11", 270);
        PlayerPrefs.SetInt("goodAns11", 2);
        PlayerPrefs.SetInt("score12", 150);
        Home();
        Play("click Canvas/05_Home/ResultTab");
        string result = Show("Canvas/05_Home/Result");
        Assert.Contains("R11\n    end sprite=end_happy\n    Ans pos=(0, 20, 0) sprite=marker", result.Replace("\r", ""));
        Assert.Contains("R12\n    end sprite=end_normal\n    A", result.Replace("\r", ""));
        Assert.Contains("Icon sprite=icon_m_bad", result);
    }

    [Fact]
    public void J12_HowtoPagesSwipeAndStopAtTheEnds()
    {
        Home();
        // A swipe of -30 moves one page of 500. Two Left taps and a small swipe leave the pages at
        // 0. Six Right taps plus another swipe stop at -2000.
        Play("click Canvas/05_Home/HowtoTab", "swipe -30");
        Assert.Contains("Pages pos=(-500, 0, 0)", Show("Canvas/05_Home/Howto"));
        Play("click Canvas/05_Home/Howto/Left", "click Canvas/05_Home/Howto/Left", "swipe 10");
        Assert.Contains("Pages\n", Show("Canvas/05_Home/Howto").Replace("\r", ""));
        for (int i = 0; i < 6; i++) Play("click Canvas/05_Home/Howto/Right");
        Play("swipe -30");
        Assert.Contains("Pages pos=(-2000, 0, 0)", Show("Canvas/05_Home/Howto"));
    }

    [Fact]
    public void J13_ShareOpensUrlsAndHidesFacebook()
    {
        Home();
        // Each share button prints the address it opens. The Facebook button is absent from the
        // panel.
        Assert.Contains("open URL: http://story-game.example", Play("click Canvas/05_Home/Share/Site"));
        Assert.Contains("open URL: http://twitter.com/share?text=%e9%81%8b%e5%91%bd", Play("click Canvas/05_Home/Share/Twitter"));
        Assert.Contains("open URL: http://line.naver.jp/R/msg/text/?%e9%81%8b%e5%91%bd", Play("click Canvas/05_Home/Share/Line"));
        Assert.DoesNotContain("Facebook", Show("Canvas/05_Home/Share"));
    }

    [Fact]
    public void J14_ResetDeletesTheProfileScoresAndNextContinueWipesTheSave()
    {
        // Answering one question and returning home leaves an autosave. After Reset, picking
        // Choice1 finds no autosave and a score of 0, and shows the chat.
        Home();
        Chapter();
        StartOver();
        Answer(1);
        Play("click Canvas/Pause/PauseScreen/PauseButton", "click Canvas/Pause/PauseScreen/Panel/Buttons/Home", "wait 0.2");
        PlayerPrefs.SetInt("score11", 270);
        Play("click Canvas/05_Home/Reset");
        Assert.False(ES2.Exists("playerName"));
        Assert.False(ES2.Exists("isMale"));
        Assert.Equal(-1, PlayerPrefs.GetInt("score11", -1));
        Chapter();
        Play("click Canvas/Selection/Choice1", "wait 0.2");
        Assert.Equal(-1, PlayerPrefs.GetInt("autoSaveInit11", -1));
        Assert.Equal(0, Object.FindObjectOfType<StoryMgr>().score);
        Assert.Contains("Chat", Show("Canvas"));
    }
}
