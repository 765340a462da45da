/*
 * Holds the prologue and epilogue as two fixed-size arrays of page strings and hands them out one
 * page at a time by index. Each TextSet method fills its array and has to run before the matching
 * TextDisp method, because until then every slot is null. The prologue has 16 slots (indices 0 to
 * 15) and the epilogue has 7 (0 to 6). Epilogue pages 3 to 6 are credit pages, not story text.
 */
using TMPro;
using UnityEngine;

public class COpening_Ending : MonoBehaviour
{
	private string[] pTx = new string[16];

	/// <summary>
	/// Epilogue pages: indices 0 to 2 carry the story, and 3 to 6 are credit pages laid out with
	/// long runs of full-width spaces.
	/// </summary>
	private string[] eTx = new string[7];

	/// <summary>
	/// Assigns every prologue slot on each call, so calling it a second time just rewrites the same
	/// strings.
	/// </summary>
	public void Prologue_TextSet()
	{
		pTx[0] = "\n\n\u3000\u3000\u3000 幼い頃に父母を疫病で亡くしたあなたを育ててくれたのは祖父だった。";
		pTx[1] = "\n祖父は村で子どもたちに読み書き教える先生をしていたが、\n空いた時間は古の文献を調査する学者でもあった。\n\n村人たちに尊敬され、子どもたちに慕われていた祖父もまた先日、老衰で亡くなった。";
		pTx[2] = "\n祖父は亡くなる前にあなたに言った。\n\n「子どもの頃、おまえに話したおとぎ話を覚えているか？」";
		pTx[3] = "\nあなたは答える。\n\n「魔王を封印した勇者の伝説だよね」";
		pTx[4] = "\nそれはあなたの大好きな話だ。\n\n父母を失ったあなたは長らくふさぎ込んでいたが、\nその話に勇気を貰い立派に育ったのだ。";
		pTx[5] = "\n「そうだ、あの話には続きがある」\n「あぁ、それも聞いたよ。魔王は200年後に蘇るって...」\n\n祖父はあなたの言葉を遮った。\n\n「その続きもあるのだ。これは遺言だ。心して聞いてほしい。」";
		pTx[6] = "\n弱り切ったはずの祖父の目は真剣だった。\n\n「その200年後は今だ、そして魔王を封印した勇者の血はわしらに続いている。」\n\nそんなの初耳だ。驚くあなただが祖父の話は続く。";
		pTx[7] = "\n「古き文書には、わしらの先祖の後悔の念が幾度となく書き記されていた。\n\n\u3000『ヤツにはどうしてもとどめを刺すことは叶わず、\n\u3000\u3000身体を引き裂いても200年後に蘇る。』とな...」";
		pTx[8] = "\n祖父はそこまでいうと咳き込んだ。\nあなたはやせ細り小さくなった背をさする。\n\n『我が子孫にその使命を託すのは無念で仕方ないが、\n\u3000魔王を再び倒さねば世界が滅ぶ...』";
		pTx[9] = "\nあなたが今、この村にいるのは魔王を倒す宿命を負っていたからなのだろう。\n父母も、目の前にいる年老いた祖父も、その宿命から逃れる方法を探し続けた。\n\nしかし年月は流れ、かの伝説から200年が過ぎたのだ。";
		pTx[10] = "\n「近頃、森の魔物が人を襲うようになったと、お前も聞いているだろう？」\n\n苦しそうに話を続ける祖父、許しを請うような表情、その目から涙が零れ落ちた。";
		pTx[11] = "\n旅人や行商人が魔物に襲われる度に村の狩人たちが魔物を討伐してきたが、\n時には狩人たちも怪我を負うようになってきた。\n日に日に魔物たちが狂暴化しているのは肌身で感じでいる。\n\n「もう猶予はない。お前にこの運命を託す爺ちゃんを許してくれ...」";
		pTx[12] = "\n祖父の死から数日、あなたは祖父が残した膨大な古文書を調べ直した。\nどうやら祖父の話は真実らしい...\n\n遠い血縁者は何人かいるようだが、彼らをさがしている時間もなさそうだ。";
		pTx[13] = "\n覚悟はきまった。\nしかし、あなたにはどうしても200年前の先祖に言いたいことがあった。\n\n「せめて、伝説の武器や防具くらいは残してくれよ！」";
		pTx[14] = "\nこういうおとぎ話で最も納得いかないところ、\nそれは「なぜ伝説の勇者は家や村に伝説の装備を残さないのか？」だったりする...";
		pTx[15] = "";
	}

	/// <summary>
	/// Assigns all seven epilogue slots and must run before Epilogue_TextDisp.
	/// </summary>
	public void Epilogue_TextSet()
	{
		eTx[0] = "\n\u3000その後、あなたは自宅へと戻った。\n\u3000そして、魔王封印に使った武器や防具を大事に保管することにした。\n\u3000200年後の子孫が困らないように...";
		eTx[1] = "\n\u3000しかし、その数十年後の子孫は生活に困っていた。\n\u3000伝説の勇者の装備だと言えば欲しがる者はすぐに現れる。\n\u3000伝説の勇者の家系が集めた古文書を欲しがる者もすぐに現れる。\n\n\u3000こうして金儲けをした数十年後の子孫は遊んで暮らしたという。";
		eTx[2] = "\n\u3000だが、200年後の未来。\n\u3000あなたと同じように魔王を再封印してくれる子孫が現れる。\n\n\u3000でも、それはまた別のお話...";
		eTx[3] = "\n\u3000◆ グラフィック\n\n\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000DOT ILLUST 様\n\n\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000https://dot-illust.net/";
		eTx[4] = "\n\u3000◆ グラフィック\n\n\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000ゲームまてりあるず 様\n\n\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000https://game-materials.com/";
		eTx[5] = "\n\u3000◆ サウンド\n\n\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000イワシロ音楽素材 様\n\n\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000    https://iwashiro-sounds.work/";
		eTx[6] = "\n\u3000◆ 企画／開発\n\n\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000ほしかげソフト\n\n\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000THANK YOU FOR PLAYING！";
	}

	/// <summary>
	/// Indexes the array directly. An optSW outside 0 to 15 throws IndexOutOfRangeException, and a
	/// call made before Prologue_TextSet returns null.
	/// </summary>
	public string Prologue_TextDisp(int optSW)
	{
		return pTx[optSW];
	}

	/// <summary>
	/// Indexes the array directly. An optSW outside 0 to 6 throws IndexOutOfRangeException, and a
	/// call made before Epilogue_TextSet returns null.
	/// </summary>
	public string Epilogue_TextDisp(int optSW)
	{
		return eTx[optSW];
	}
}
