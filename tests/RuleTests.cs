/*
 * Each test seeds PlayerPrefs, ES2 or a one-chapter scenario, reaches the home screen through
 * GameTest's Home and Chapter helpers, then drives the game with typed commands. Results are
 * checked against the text that "show" prints, or against fields read from live components. Some
 * tests change a component field directly and re-run a method through Call before looking at the
 * screen again.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : GameTest
{
    /// <summary>
    /// This looks the StoryMgr up again on every read, so after a Relaunch it returns the current
    /// instance rather than one captured earlier.
    /// </summary>
    static StoryMgr Story { get { return Object.FindObjectOfType<StoryMgr>(); } }

    [Fact]
    public void ResultPanelsFollowTheBandsAndMarkers()
    {
        // Scores pair with keys by index and sit on the band edges (139/140, 269/270) and outside
        // 0–270. For example, 300 is clamped to 270 (see J9), so R32 still shows end_happy.
        int[] scores = { 0, 139, 140, 269, 270, 300, 270, -5, 0, 0 };
        string[] keys = { "11", "12", "21", "22", "31", "32", "41", "42", "51", "52" };
        for (int i = 0; i < 10; i++) PlayerPrefs.SetInt("score" + keys[i], scores[i]);
        // The marker's y is -60 plus 40 per good answer. Three gives 60, one gives -20, and R41
        // with none gives -60. R11 shows no ending at score 0 even though goodAns11 is set.
        PlayerPrefs.SetInt("goodAns31", 3);
        PlayerPrefs.SetInt("goodAns32", 1);
        PlayerPrefs.SetInt("goodAns11", 3);
        // The profile is female, so the overall icon names use the "f" prefix.
        Home(male: false);
        string result = Play("click Canvas/05_Home/ResultTab", "show Canvas/05_Home/Result").Replace("\r", "");
        Assert.Contains("R11\n    A pos", result);
        Assert.Contains("R12\n    end sprite=end_bad\n    A", result);
        Assert.Contains("R21\n    end sprite=end_normal\n    A", result);
        Assert.Contains("R22\n    end sprite=end_normal\n    A", result);
        Assert.Contains("R31\n    end sprite=end_happy\n    Ans pos=(0, 60, 0)", result);
        Assert.Contains("R32\n    end sprite=end_happy\n    Ans pos=(0, -20, 0)", result);
        Assert.Contains("R41\n    end sprite=end_happy\n    Ans pos=(0, -60, 0)", result);
        Assert.Contains("R42\n    A pos", result);
        // After clamping, the total is 0+139+140+269+270+270+270+0+0+0 = 1358, which gives the bad
        // icon. All ten at 140 (1400) gives normal, and all at 270 (2700) gives happy.
        Assert.Contains("Icon sprite=icon_f_bad", result);
        foreach (string key in keys) PlayerPrefs.SetInt("score" + key, 140);
        Home(male: false);
        Assert.Contains("Icon sprite=icon_f_normal", Play("click Canvas/05_Home/ResultTab", "show Canvas/05_Home/Result/Icon"));
        foreach (string key in keys) PlayerPrefs.SetInt("score" + key, 270);
        Home(male: false);
        Assert.Contains("Icon sprite=icon_f_happy", Play("click Canvas/05_Home/ResultTab", "show Canvas/05_Home/Result/Icon"));
    }

    [Fact]
    public void ChapterTabsFollowTheVersion()
    {
        Home();
        var wa = Object.FindObjectOfType<WaController>();
        // Each entry is version:tab:expected buttons. For example, "1.0:3:Wa31" means that under
        // version 1.0 tab 3 lists only Wa31.
        string[] shown = { "1.0:3:Wa31", "1.1:4:Wa41", "1.1:5:Wa51", "2.0:1:Wa11,Wa12" };
        foreach (string expected in shown)
        {
            string[] parts = expected.Split(':');
            wa.version = parts[0];
            // Start already ran at launch with the old version, so it is invoked again by
            // reflection to apply the new one.
            Call(wa, "Start");
            string tab = Play("click Canvas/05_Home/Chapters/Tab" + parts[1], "show Canvas/05_Home/Chapters");
            // This keeps only dump lines whose trimmed text begins with "Wa" and joins them with
            // commas, in screen order.
            Assert.Equal(parts[2], string.Join(",", tab.Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("Wa"))));
        }
    }

    [Fact]
    public void CountdownShowsAMinuteThenTwoDigitsThenOneDigit()
    {
        Scenario("SendMessage\tShowQuestion", "SendMessage\tStartCountTime\t60", "Wait\t100");
        Home();
        Chapter();
        string time = Show("Canvas/Time").Replace("\r", "");
        // M0 and S0 hold the tens digits and M1 and S1 the ones. So "01:00" is 0,1,0,0 and "00:59"
        // is 0,0,5,9.
        Assert.Contains("Timer text=\"01:00\"\n  M0 sprite=num_0\n  M1 sprite=num_1\n  S0 sprite=num_0\n  S1 sprite=num_0", time);
        Play("wait 1");
        Assert.Contains("Timer text=\"00:59\"\n  M0 sprite=num_0\n  M1 sprite=num_0\n  S0 sprite=num_5\n  S1 sprite=num_9", Show("Canvas/Time").Replace("\r", ""));
        // One wait of 1 and one of 52 make 53 seconds, and 60 - 53 = 7.
        Play("wait 52");
        Assert.Contains("Timer text=\"00:07\"\n  M0 sprite=num_0\n  M1 sprite=num_0\n  S0 sprite=num_0\n  S1 sprite=num_7", Show("Canvas/Time").Replace("\r", ""));
    }

    [Fact]
    public void CountdownRestartedWithinASecondCountsOncePerSecond()
    {
        // The timer is ended and started again half a second into the first count. If both starts
        // kept ticking, the display would fall by two each second instead of reaching 00:07.
        Scenario("SendMessage\tShowQuestion", "SendMessage\tStartCountTime\t10", "Wait\t0.5", "SendMessage\tEndCountTime\t90", "SendMessage\tStartCountTime\t10", "Wait\t100");
        Home();
        Chapter();
        Play("wait 3");
        Assert.Contains("Timer text=\"00:07\"", Show("Canvas/Time"));
    }

    [Fact]
    public void CountdownFallsBackToTenSecondsAndTimesOutWithTheChaptersCharacter()
    {
        // "soon" is not a number, so StartCountTime prints an error and counts from 10 seconds.
        Scenario("SendMessage\tShowQuestion", "SendMessage\tStartCountTime\tsoon", "Wait\t100");
        Home();
        string played = Chapter("22", 2);
        Assert.Contains("error: argument wrong fomat, default 10s", played);
        Assert.Contains("Timer text=\"00:10\"", Show("Canvas/Time"));
        // 10.5 seconds passes the 10-second fallback. The timeout image is then the one the game
        // picks for chapter 22.
        Play("wait 10.5");
        Assert.Contains("TimeOut sprite=bg_m_B_7", Show("Canvas/TimeOut"));
    }

    [Fact]
    public void EndCountTimeResetsOnZeroAndFallsBackOnMalformedPoints()
    {
        // Three EndCountTime calls run one second apart: one with 0, one with the non-number
        // "ten", and one with no argument.
        Scenario("SendMessage\tLoadAutoSave", "Wait\t1", "SendMessage\tEndCountTime\t0", "Wait\t1",
            "SendMessage\tEndCountTime\tten", "Wait\t1", "SendMessage\tEndCountTime", "Wait\t100");
        // LoadAutoSave restores this saved question number, which the first assertion reads back
        // as 5.
        PlayerPrefs.SetInt("nowQuesNo11", 5);
        Home();
        Chapter();
        Assert.Equal(5, StoryMgr.quesNo);
        Play("wait 0.5");
        // EndCountTime with 0 sets the saved question number back to 1.
        Assert.Equal(1, PlayerPrefs.GetInt("nowQuesNo11"));
        // "ten" prints the format error yet still adds 10 points and moves the saved question on
        // to 2.
        Assert.Contains("error: argument wrong fomat", Play("wait 1"));
        Assert.Equal(10, Story.score);
        Assert.Equal(2, PlayerPrefs.GetInt("nowQuesNo11"));
        // With no argument the score stays at 10.
        Play("wait 1");
        Assert.Equal(10, Story.score);
    }

    [Fact]
    public void ProgressOutsideOneToNine()
    {
        Scenario("SendMessage\tLoadAutoSave", "Wait\t100");
        PlayerPrefs.SetInt("nowQuesNo11", 10);
        Home();
        Chapter();
        Play("click Canvas/Progress/Slider");
        // With a saved question of 10 the slider shows 10 and its Image gets no sprite. With 0 the
        // slider shows 1 and the ques_1 sprite.
        Assert.Contains("Slider value=10\n  Image\n", Show("Canvas/Progress").Replace("\r", ""));
        PlayerPrefs.SetInt("nowQuesNo11", 0);
        Home();
        Chapter();
        Play("click Canvas/Progress/Slider");
        Assert.Contains("Slider value=1\n  Image sprite=ques_1", Show("Canvas/Progress").Replace("\r", ""));
    }

    [Fact]
    public void StatusBarModes()
    {
        Home();
        Chapter();
        var status = Object.FindObjectOfType<ShowStatusMgr>();
        // Each entry is a mode name, a colon, and the controls that mode leaves visible. The entry
        // for noShow lists none.
        string[] expected = { "pause:PauseButton", "pauseAndSlider:PauseButton,Slider", "sliderAndImage:Slider,Image", "noShow:" };
        foreach (string mode in expected)
        {
            status.showStt = (ShowStatusMgr.ShowStatus)System.Enum.Parse(typeof(ShowStatusMgr.ShowStatus), mode.Split(':')[0]);
            status.ChangeShowStatus();
            string shown = Show("Canvas/Pause") + Show("Canvas/Progress");
            // A name counts as shown only when it appears in the dumps after two spaces of indent.
            Assert.Equal(mode.Split(':')[1], string.Join(",", new[] { "PauseButton", "Slider", "Image" }.Where(n => shown.Contains("  " + n))));
        }
    }

    [Fact]
    public void LoadScreenShowsTheGateOrKeepsTheLayoutForAnUnknownName()
    {
        // Relaunch sets LoadScreenMgr.defaultScreen before launching. A known name opens that
        // screen, and an unknown one leaves the title screen showing.
        Relaunch("introScr");
        string canvas = Show("Canvas");
        Assert.Contains("introScr", canvas);
        Assert.DoesNotContain("TitleScreen", canvas);
        Relaunch("NoSuchScreen");
        Assert.Contains("TitleScreen", Show("Canvas"));
    }

    [Fact]
    public void MissingGenderLoadsTheMaleChapterButRestartsTheFemaleOne()
    {
        Home();
        // With the gender key removed, starting chapter 11 loads the scene without the " f"
        // suffix. The trailing newline in the assertion pins that. Restart from the pause menu
        // then loads the " f" scene.
        PlayerPrefs.DeleteKey("isMale");
        Assert.Contains("scene: BRINEBEX PQ 11\n", Chapter().Replace("\r", ""));
        Play("click Canvas/Selection/Choice2", "wait 0.2", "click Canvas/Pause/PauseScreen/PauseButton");
        Assert.Contains("scene: BRINEBEX PQ 11 f", Play("click Canvas/Pause/PauseScreen/Panel/Buttons/Restart"));
    }

    [Fact]
    public void PickingTheShownGenderStartsNoFlip()
    {
        // The preview already shows chara_boy, so picking Male starts no flip. The Male button
        // stays enabled and only Female is greyed.
        Play("click Canvas/TitleScreen/Start", "type Canvas/CharaCreateScreen/NameInput taro", "click Canvas/CharaCreateScreen/Male");
        string create = Show("Canvas/CharaCreateScreen").Replace("\r", "");
        Assert.Contains("Male\n  Female color=RGBA(0.5, 0.5, 0.5, 1)\n  Chara sprite=chara_boy\n", create);
    }

    [Fact]
    public void ServerLoadTypeShowsTheDownloadButton()
    {
        Home();
        Chapter();
        // The load type is switched after launch, then the menu is opened so the title reflects
        // the new setting.
        Object.FindObjectOfType<Utage.AdvEngineStarter>().ScenarioDataLoadType = Utage.AdvEngineStarter.LoadType.Server;
        Play("click Canvas/MainGame/Menu");
        string title = Show("Canvas/Title");
        Assert.Contains("Download", title);
        Assert.DoesNotContain("Default", title);
    }
}
