/*
 * Drives a chapter scene end to end through scripted clicks and waits, then checks the UI text
 * that Show returns, the sound, log and scene lines found in what Play returns, and the
 * PlayerPrefs keys and quick-save file the chapter writes. Most tests start at Home and Chapter,
 * reach the first question with StartOver, and move on with Answer. Each correct answer adds 90 to
 * the score, so the expected totals go 90, 180 and so on. The score is read from the scene's
 * StoryMgr and the question number from its static quesNo.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>A chapter scene: boot, title menu, questions, chat, LWF, result and ending (J15–J28).</summary>
public class ChapterTests : GameTest
{
    /// <summary>
    /// Looked up on every read rather than kept, so after a scene load (restart, replay, continue)
    /// it finds the StoryMgr of the scene that is loaded now.
    /// </summary>
    static StoryMgr Story { get { return Object.FindObjectOfType<StoryMgr>(); } }
    /// <summary>
    /// Built the same way as the engine's QuickSavePath, "QuickSave " plus the loaded scene's name
    /// plus ".txt", here for the scene BRINEBEX PQ 11 in the save folder.
    /// </summary>
    string QuickSave { get { return Path.Combine(save, "QuickSave BRINEBEX PQ 11.txt"); } }

    [Fact]
    public void J15_FirstBootShowsDownloadProgressLaterBootsSkipIt()
    {
        Home();
        Play("click Canvas/05_Home/Chapters/Tab1", "click Canvas/05_Home/Chapters/Wa11");
        string frames = "";
        // Twenty steps of 0.016 seconds collect the boot screen from every frame, so the download
        // percentage is caught while it is shown and not only at the end.
        for (int i = 0; i < 20; i++) frames += Show("Canvas/Boot") + Play("wait 0.016");
        Assert.Contains("50.0 %  ダウンロード中", frames);
        Assert.Contains("log: ShowLoadButton", frames);
        // The first boot stores this flag; the second boot below depends on it to skip the
        // download text.
        Assert.Equal(1, PlayerPrefs.GetInt("downloadedFlagBRINEBEX PQ 11"));
        Home();
        Play("click Canvas/05_Home/Chapters/Tab1", "click Canvas/05_Home/Chapters/Wa11", "wait 0.1");
        Assert.DoesNotContain("Download", Show("Canvas/Boot"));
        Assert.Contains("Loading", Show("Canvas"));
        Assert.Contains("log: ShowLoadButton", Play("wait 0.1"));
    }

    [Fact]
    public void J16_TitleMenuOpensViewsStartsAChapterAndAutoStarts()
    {
        Home();
        Chapter();
        Play("click Canvas/MainGame/Menu");
        string title = Show("Canvas/Title");
        Assert.Contains("Default", title);
        Assert.DoesNotContain("Download", title);
        Play("click Canvas/Title/Config");
        Assert.Contains("Config", Show("Canvas/Config"));
        Play("click Canvas/Config/Back", "click Canvas/Title/Load");
        Assert.Contains("SaveLoad", Show("Canvas/SaveLoad"));
        Play("click Canvas/SaveLoad/Back", "click Canvas/Title/Gallery", "click Canvas/Gallery/Back", "click Canvas/Title/Chapter", "wait 0.2");
        Assert.Contains("この章から始めよう。", Show("Canvas/Chat"));
        Assert.Contains("no active object", Show("Canvas/Title"));
        // The title is still open after 29.9 seconds and has closed 0.3 seconds later, with the
        // load button logged, so the auto-start must fire between 29.9 and 30.2 seconds.
        Play("click Canvas/MainGame/Menu", "wait 29.9");
        Assert.Contains("Title", Show("Canvas/Title"));
        Assert.Contains("log: ShowLoadButton", Play("wait 0.3"));
        Assert.Contains("no active object", Show("Canvas/Title"));
    }

    [Fact]
    public void J17_QuestionCountdownAlertAndTimeout()
    {
        Home();
        Chapter();
        Assert.Contains("sound: se_question", StartOver());
        Assert.Contains("Question pos=(0, -120, 0)", Show("Canvas/Question"));
        string time = Show("Canvas/Time");
        Assert.Contains("Timer text=\"00:10\"", time);
        // The timer starts at ten seconds, drawn as the digit sprites num_1 and num_0; removing \r
        // keeps the match independent of line endings.
        Assert.Contains("S0 sprite=num_1\n  S1 sprite=num_0", time.Replace("\r", ""));
        // After 4 seconds (6 left) the alert is still hidden, after 5 (5 left) its left image is
        // red, and after 10 the question times out and the score stays 0.
        Play("wait 4");
        Assert.Contains("no active object", Show("Canvas/Alert"));
        Play("wait 1");
        Assert.Contains("ImageLeft color=RGBA(1, 0, 0,", Show("Canvas/Alert"));
        Play("wait 5");
        Assert.Contains("TimeOut sprite=bg_m_A_7", Show("Canvas"));
        Assert.DoesNotContain("Question", Show("Canvas"));
        Assert.Equal(0, Story.score);
    }

    [Fact]
    public void J17_AnsweredQuestionAddsScoreHidesAndSaves()
    {
        Home();
        Chapter();
        StartOver();
        // One correct answer gives 90 points, and 0.03 seconds later they are saved both as
        // savedScore11 and in the quick-save file.
        Play("click Canvas/Selection/Choice1", "wait 0.03");
        Assert.Equal(90, Story.score);
        Assert.Equal(90, PlayerPrefs.GetInt("savedScore11"));
        Assert.True(File.Exists(QuickSave));
        Assert.DoesNotContain("Question", Show("Canvas"));
        Assert.DoesNotContain("Alert", Show("Canvas"));
    }

    [Fact]
    public void J18_ContinueResumesAtTheQuickSaveOrStartsOver()
    {
        Home();
        Chapter();
        StartOver();
        // Two correct answers leave a score of 180 and a quick save at question 3 before the test
        // goes home.
        Answer(1);
        Answer(1);
        Home();
        Chapter();
        Assert.Contains("続きから始めますか？", Show("Canvas/Continue"));
        // Choice1 resumes: the score comes back as 180 and question 3 is shown without the chat
        // being replayed.
        Play("click Canvas/Selection/Choice1", "wait 2");
        Assert.Equal(180, Story.score);
        Assert.Equal(3, StoryMgr.quesNo);
        Assert.Contains("Question", Show("Canvas"));
        Assert.DoesNotContain("Chat", Show("Canvas"));
        Home();
        Chapter();
        // Choice2 starts over. It deletes the quick save and the saved score, so GetInt falls back
        // to -1, and it resets the score to 0.
        Play("click Canvas/Selection/Choice2", "wait 0.2");
        Assert.False(File.Exists(QuickSave));
        Assert.Equal(-1, PlayerPrefs.GetInt("savedScore11", -1));
        Assert.Equal(0, Story.score);
    }

    [Fact]
    public void J20_ContinuedChapterShowsQuestionThreeAfterTwoAnswers()
    {
        Home();
        Chapter();
        StartOver();
        Answer(1);
        Answer(1);
        Home();
        Chapter();
        // After continuing, a tap on the progress slider shows question 3's image, which follows
        // the two answers.
        Play("click Canvas/Selection/Choice1", "wait 0.2", "click Canvas/Progress/Slider");
        string progress = Show("Canvas/Progress");
        Assert.Contains("Slider value=3", progress);
        Assert.Contains("Image sprite=ques_3", progress);
    }

    [Fact]
    public void J19_ChapterVolumesFollowTheSavedSettings()
    {
        // With isSeOn at 0, the effect, voice and ambience volumes drop to 0 while bgm and default
        // stay at 1, and no sound lines are played.
        PlayerPrefs.SetInt("isSeOn", 0);
        Home();
        Chapter();
        Assert.Contains("volumes: se=0 voice=0 ambience=0 bgm=1 default=1", Show("AdvEngine/SoundManager"));
        string played = StartOver() + Answer(1);
        Assert.DoesNotContain("sound:", played);
        // Turning effects back on and bgm off moves the 0 to the bgm volume, and answering plays
        // the touch and confirm effects.
        PlayerPrefs.SetInt("isSeOn", 1);
        PlayerPrefs.SetInt("isBgmOn", 0);
        Home();
        Chapter();
        Assert.Contains("volumes: se=1 voice=1 ambience=1 bgm=0 default=1", Show("AdvEngine/SoundManager"));
        played = Answer(2);
        Assert.Contains("sound: se_touch", played);
        Assert.Contains("sound: se_confirm", played);
    }

    [Fact]
    public void J20_StatusBarShowsPauseSliderAndQuestionImage()
    {
        Home();
        Chapter();
        // The pause button is hidden before the first answer and shown after it.
        Assert.DoesNotContain("PauseButton", Show("Canvas/Pause"));
        StartOver();
        Answer(1);
        Assert.Contains("PauseButton", Show("Canvas/Pause"));
        Assert.Contains("Slider value=1", Show("Canvas/Progress"));
        // Tapping the slider shows the next question's image (ques_2 after one answer) and hides
        // the pause button.
        Play("click Canvas/Progress/Slider");
        Assert.Contains("Image sprite=ques_2", Show("Canvas/Progress"));
        Assert.DoesNotContain("PauseButton", Show("Canvas/Pause"));
    }

    [Fact]
    public void J21_PauseStopsTimeContinueRestartAndHome()
    {
        // male: false leads to the chapter scene whose name ends in " f", as the restart and
        // quick-save checks below expect.
        Home(male: false);
        Chapter();
        StartOver();
        Answer(1);
        Play("click Canvas/Pause/PauseScreen/PauseButton");
        Assert.Equal(0, Time.timeScale);
        string timer = Show("Canvas/Time/Timer");
        // With timeScale at 0, a three-second wait leaves the timer text unchanged.
        Play("wait 3");
        Assert.Equal(timer, Show("Canvas/Time/Timer"));
        Play("click Canvas/Pause/PauseScreen/Panel/Buttons/Continue");
        Assert.Equal(1, Time.timeScale);
        Assert.DoesNotContain("Panel", Show("Canvas/Pause"));
        Play("click Canvas/Pause/PauseScreen/PauseButton");
        // Restart reloads the same scene, leaves no quick save for it and sets time running again.
        Assert.Contains("scene: BRINEBEX PQ 11 f", Play("click Canvas/Pause/PauseScreen/Panel/Buttons/Restart"));
        Assert.False(File.Exists(Path.Combine(save, "QuickSave BRINEBEX PQ 11 f.txt")));
        Assert.Equal(1, Time.timeScale);
        // After the restart, the pause panel's Home button leads back to the home screen.
        Play("wait 1", "click Canvas/Selection/Choice2", "wait 0.2", "click Canvas/Pause/PauseScreen/PauseButton", "click Canvas/Pause/PauseScreen/Panel/Buttons/Home", "wait 0.1");
        Assert.Contains("05_Home", Show("Canvas"));
    }

    [Fact]
    public void J22_ChatRowsAddMessagesWaitForClicksLiftAndClear()
    {
        Home();
        Chapter();
        // Choice2 starts over, so the chat rows play from the top.
        Play("click Canvas/Selection/Choice2", "wait 0.5");
        string chat = Show("Canvas/Chat");
        // Each message shows an icon, a name, a time and the text; removing \r keeps line endings
        // out of the match.
        Assert.Contains("MessageOther\n      Icon texture=icon/karin.png\n      Name text=\"カリン\"\n      Time text=\"10:00\"\n      Text text=\"おはよう！今日は何の日か知ってる？\"", chat.Replace("\r", ""));
        // The seen count may be 2, 3 or 4, and the pattern accepts each of them.
        Assert.Matches("Seen text=\"[234]\"", chat);
        // The next message waits for a click: a second of waiting adds nothing, and a click adds
        // the player's message.
        Play("wait 1");
        Assert.DoesNotContain("MessageMe", Show("Canvas/Chat"));
        Play("click", "wait 0.1");
        Assert.Contains("MessageMe", Show("Canvas/Chat"));
        Play("click", "wait 0.1", "click", "wait 1.1");
        // After more clicks the chat contents have moved up to y 250.
        Assert.Contains("Contents pos=(0, 250, 0)", Show("Canvas/Chat"));
        Play("click", "wait 1.5");
        // A final click closes the chat within 1.5 seconds.
        Assert.Contains("no active object", Show("Canvas/Chat"));
    }

    [Fact]
    public void J23_VibrateRowWithAnEffectTypeVibrates()
    {
        Home();
        Chapter();
        // StartOver plays up to the first question and passes the vibrate row, so its output must
        // show the vibration and no error.
        string played = StartOver();
        Assert.Contains("vibrate", played);
        Assert.DoesNotContain("error", played);
    }

    [Fact]
    public void J24_LwfRowsShowCentredScaledReplacedAndRemoved()
    {
        Home();
        Chapter();
        Play("click Canvas/Selection/Choice2", "wait 0.5");
        // The first LWF row shows anim.bytes under a root scaled by 2, at object scale 0.01,
        // offset (-1, -0.5) and order 0.
        Assert.Contains("root scale=(2, 2, 1)\n    anim.bytes lwf scale=(0.01, 0.01) offset=(-1, -0.5) order=0", Show("AdvEngine/Lwf").Replace("\r", ""));
        Play("click", "wait 0.1", "click", "wait 0.1", "click", "wait 0.1", "click", "wait 0.2");
        string lwf = Show("AdvEngine/Lwf");
        // Four clicks later heart.bytes has replaced anim.bytes, and a second after that the LWF
        // object is gone.
        Assert.Contains("heart.bytes lwf scale=(0.01, 0.01) offset=(-0.32, -0.32)", lwf);
        Assert.DoesNotContain("anim.bytes", lwf);
        Play("wait 1");
        Assert.Contains("no active object", Show("AdvEngine/Lwf"));
    }

    [Fact]
    public void J25_ResultShowsTheEndingKeepsTheBestScore()
    {
        Home();
        Chapter();
        StartOver();
        Answer(1);
        Answer(1);
        // Two right answers and one wrong give 180 and the normal ending, without the look-back
        // button.
        Answer(2);
        string result = Show("Canvas/Result");
        Assert.Contains("NormalEnd sprite=end_normal", result);
        Assert.Contains("Home", result);
        Assert.DoesNotContain("LookBack", result);
        Assert.Equal(180, PlayerPrefs.GetInt("score11"));
        Home();
        Chapter();
        StartOver();
        // Three wrong answers give the bad ending, and score11 stays at 180 because only the best
        // score is kept.
        Answer(2);
        Answer(2);
        Answer(2);
        Assert.Contains("BadEnd sprite=end_bad", Show("Canvas/Result"));
        Assert.Equal(180, PlayerPrefs.GetInt("score11"));
    }

    [Fact]
    public void J26_HappyEndingAsksThreeQuestionsThenLooksBack()
    {
        Home();
        Chapter();
        StartOver();
        Answer(1);
        Answer(1);
        Answer(1);
        Assert.Contains("HappyEnd sprite=end_happy", Show("Canvas/Result"));
        Play("click Canvas/Result/LookBack");
        Assert.Contains("主人公は最初に交渉屋と出会った？", Show("Ending/ConfirmQuestion"));
        // The first right answer plays se_good and fades Ans1 to half alpha; a click on Ans2 then
        // plays nothing until the next question appears a second later.
        Assert.Contains("sound: se_good", Play("click Ending/ConfirmQuestion/Ans1"));
        Assert.Contains("normalColor=RGBA(1, 1, 1, 0.5)", Show("Ending/ConfirmQuestion/Ans1"));
        Assert.DoesNotContain("sound:", Play("click Ending/ConfirmQuestion/Ans2"));
        Play("wait 1");
        // The second question's Ans1 is wrong and the third's is right, so two of the three count
        // and goodAns11 is 2.
        Assert.Contains("sound: se_bad", Play("click Ending/ConfirmQuestion/Ans1", "wait 1"));
        Assert.Contains("sound: se_good", Play("click Ending/ConfirmQuestion/Ans1", "wait 2.1"));
        Assert.Equal(2, PlayerPrefs.GetInt("goodAns11"));
        Assert.Contains("Feedback text=\"出会いの意味を思い出してみよう。\"", Show("Canvas/LookBack"));
    }

    // Plays chapter 11 to a happy ending, answers the three ending questions and reaches the look-back.
    void LookBack()
    {
        StartOver();
        Answer(1);
        Answer(1);
        Answer(1);
        Play("click Canvas/Result/LookBack", "click Ending/ConfirmQuestion/Ans1", "wait 1", "click Ending/ConfirmQuestion/Ans1", "wait 1", "click Ending/ConfirmQuestion/Ans1", "wait 2.1");
    }

    [Fact]
    public void J27_LeaveAChapterHomeReplayOrNext()
    {
        Home();
        Chapter();
        LookBack();
        // Replay reloads chapter 11, and Next below loads chapter 12.
        Assert.Contains("scene: BRINEBEX PQ 11", Play("click Canvas/LookBack/Replay", "wait 1"));
        LookBack();
        Assert.Contains("scene: BRINEBEX PQ 12", Play("click Canvas/LookBack/Next"));
        // Once every chapter has a happy ending, the home screen offers the ending video, and its
        // Home button leads to the Story scene.
        AllChaptersHappy();
        Home();
        Chapter();
        LookBack();
        Play("click Canvas/LookBack/Home", "wait 0.1");
        Assert.Contains("05_Home", Show("Canvas"));
        Play("click Canvas/05_Home/Chapters/Ending", "wait 1.5", "click", "wait 1.5");
        Assert.Contains("EndingVideo", Show("Canvas"));
        Assert.Contains("scene: Story", Play("click Canvas/EndingVideo/Home", "wait 0.1"));
        Assert.Contains("05_Home", Show("Canvas"));
    }


    [Fact]
    public void J28_EndingVideoFitsTheScreenOpensAndReturnsHome()
    {
        AllChaptersHappy();
        Home();
        Home();
        Play("click Canvas/05_Home/NewMark", "wait 0.1");
        // The NewMark tap loads the NewEnding1 scene directly.
        Assert.Equal("NewEnding1", Application.loadedLevelName);
        // At 1920x1080 the frame is stretched across by 1920/1080 = 1.78.
        Assert.Contains("Frame pos=(0, -535, 0) scale=(1.78, 1, 1)", Show("EndingVideo"));
        Assert.Contains("web view opens", Play("click EndingVideo/WebView"));
        Assert.Contains("scene: Story", Play("click EndingVideo/Frame/Done", "wait 0.1"));
        Assert.Contains("05_Home", Show("Canvas"));
        // Opened at 1024x768 the frame gets 1024/768 = 1.33. The screen size is set back before
        // Show, and the frame keeps the scale it got when it was opened.
        UnityHost.screenWidth = 1024;
        UnityHost.screenHeight = 768;
        Play("click Canvas/05_Home/Chapters/Ending", "wait 1.5", "click", "wait 1.5");
        UnityHost.screenWidth = 1920;
        UnityHost.screenHeight = 1080;
        Assert.Contains("Frame pos=(0, -725, 0) scale=(1.33, 1, 1)", Show("Canvas/EndingVideo"));
        // The browser button opens an embedded YouTube address and returns to the Story scene.
        string played = Play("click Canvas/EndingVideo/Browser", "wait 0.1");
        Assert.Contains("open URL: https://www.youtube.com/embed/", played);
        Assert.Contains("scene: Story", played);
    }
}
