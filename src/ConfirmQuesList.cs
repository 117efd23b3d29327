/*
 * Holds fixed quiz data in three tables whose rows follow waNos, so row i of ques, ans and
 * feedBack all belong to chapter waNos[i]. Each getter finds the row with Array.IndexOf, and for
 * questions turns the 1-based quesNo into a column: GetAns(22, 2) reads row 3, column 1, which is
 * false. A chapter not in waNos gives index -1, and the array access throws
 * IndexOutOfRangeException.
 */
using System;

/// <summary>
/// エンディングの確認問題：章（11〜52）ごとに○×で答える3問とその正解、振り返りの文章。
/// </summary>
public class ConfirmQuesList
{
	/// <summary>
	/// The chapter order matches the rows below and the chapters array in Scenes.
	/// </summary>
	static readonly int[] waNos = { 11, 12, 21, 22, 31, 32, 41, 42, 51, 52 };

	static readonly string[,] ques = {
		{ "主人公は最初に交渉屋と出会った？", "交渉屋は魂を奪っていった？", "主人公は約束を守った？" },
		{ "主人公は友達の話を信じた？", "交渉屋は嘘をついていた？", "最後に二人は仲直りした？" },
		{ "カリンは主人公に助けを求めた？", "主人公はその願いを断った？", "カリンは笑顔で帰った？" },
		{ "タクは秘密を隠していた？", "主人公は秘密を言いふらした？", "タクは主人公に感謝した？" },
		{ "ショウは夢をあきらめかけていた？", "交渉屋はショウの夢を買い取った？", "ショウはもう一度走り出した？" },
		{ "エリコは過去を後悔していた？", "主人公はエリコを責めた？", "エリコは前を向いた？" },
		{ "サクラは大切な物をなくした？", "交渉屋がそれを見つけた？", "サクラは自分の力で取り戻した？" },
		{ "タクは交渉屋と取引をした？", "取引の代わりに記憶を渡した？", "タクは取引を後悔しなかった？" },
		{ "サクラは運命を信じていた？", "主人公はサクラを止めなかった？", "サクラは新しい道を選んだ？" },
		{ "カリンは最後の交渉に来た？", "主人公は交渉屋の味方をした？", "物語は約束の場所で終わった？" },
	};

	static readonly bool[,] ans = {
		{ true, false, true },
		{ true, true, true },
		{ true, false, true },
		{ true, false, true },
		{ true, false, true },
		{ true, false, true },
		{ true, false, true },
		{ true, true, false },
		{ true, false, true },
		{ true, false, true },
	};

	static readonly string[] feedBack = {
		"出会いの意味を思い出してみよう。",
		"信じることの大切さを振り返ろう。",
		"助けを求める声に耳をすませよう。",
		"秘密を守ることの重さを考えよう。",
		"夢をあきらめない気持ちを思い出そう。",
		"過去と向き合う勇気を振り返ろう。",
		"自分の力で取り戻すことの意味を考えよう。",
		"取引で失ったものを振り返ろう。",
		"運命と選択について考えてみよう。",
		"約束の場所で何が起きたか振り返ろう。",
	};

	//問題文（quesNoは1〜3）
	public string GetQues(int waNo, int quesNo)
	{
		// quesNo must be 1 to 3. A value of 0 or 4 falls outside the three columns and throws.
		return ques[Array.IndexOf(waNos, waNo), quesNo - 1];
	}

	//正解（○ならtrue）
	public bool GetAns(int waNo, int quesNo)
	{
		return ans[Array.IndexOf(waNos, waNo), quesNo - 1];
	}

	//振り返りの文章
	public string GetFeedBack(int waNo)
	{
		return feedBack[Array.IndexOf(waNos, waNo)];
	}
}
