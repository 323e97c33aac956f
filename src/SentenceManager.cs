/*
 * Picks display text from fixed branches. EndingTypeList and OpeningTypeList are static and read
 * TempData: stage texts are keyed by a three-character slice of TempData.currentStage, and story
 * texts by TempData.storyNo. OpeningTypeList holds two texts per stage, and its no argument picks
 * one of them. TypeList is a singleton component that returns numbered sample strings. Every
 * getter keeps its result in a field, so a key that matches no branch returns the text of the
 * previous match, or null if nothing has matched yet.
 */
using UnityEngine;


public static class EndingTypeList{
	/// <summary>
	/// Static and shared across calls; it is assigned only on a matching branch, so it carries the
	/// last message forward.
	/// </summary>
	private static string str;
	
	public static string getMessage(){
		// Takes three characters from index 5, so currentStage must be at least eight characters
		// long or Substring throws ArgumentOutOfRangeException. Characters 5 to 7 reading "2_3"
		// select the 2_3 branch; the keys run from 1_1 to 1_5, 2_1 to 2_5, 3_1 to 3_5 and 4_1 to
		// 4_6.
		string str_id = TempData.currentStage.Substring (5, 3);
		
		if (str_id == "1_1") {
			str = "素晴らしいほふく前進とジャンプ力！\n普通科隊員にとっては準備運動にもならなかった\nかもしれないな！";
		} else if (str_id == "1_2") {
			str = "こんなところにクジラがいるとは…\nしかし護衛艦も操舵が素晴らしかったぞ！";
		} else if (str_id == "1_3") {
			str = "よし！見事な突破だ!\n機体もすごいが操縦してるパイロットも優秀だ！";
		} else if (str_id == "1_4") {
			str = "無事に治療が済んだ。\n先を急げ！";
		} else if (str_id == "1_5") {
			str = "見ろ！カラスが気持よく眠っている！\n歌姫の歌声に癒やされたようだ。\nこういう解決策もあるのだ。さすがだ！";
		} else if (str_id == "2_1") {
			str = "ハムスターたちもお腹いっぱいのようだ。\nよくやった！";
		} else if (str_id == "2_2") {
			str = "さすがの命中力。\nネコもエサにまっしぐら！";
		} else if (str_id == "2_3") {
			str = "お魚さんも元気に泳ぎまわっているぞ。";
		} else if (str_id == "2_4") {
			str = "よし、無事に缶詰が届いたぞ。\nよくやった！";
		} else if (str_id == "2_5") {
			str = "よし！\n元気になった愛犬が吠えて侵入者を追い返したぞ！\nいい作戦だった。ご苦労！";
		} else if (str_id == "3_1") {
			str = "アヒルさんの救助が完了したようだ！\n見事な離着水だったぞ！";
		} else if (str_id == "3_2") {
			str = "すべて問題なく装備できたようだな。\nこれで安心だ！";
		} else if (str_id == "3_3") {
			str = "（チャリーン）\nおお、入った入った。\nこれで仲間が増えるかな？楽しみだ。";
		} else if (str_id == "3_4") {
			str = "タイミングばっちり！\n無事に補給できたぞ！";
		} else if (str_id == "3_5") {
			str = "うまくメッセージが届いたようだ。\nみんな元の配置に戻っていってるぞ。";
		} else if (str_id == "4_1") {
			str = "よし、キッチンの窓のカギは閉められた。\n次はどこだ！？";
		} else if (str_id == "4_2") {
			str = "よし、お風呂の窓のカギは閉められた。\n次はどこだ！？";
		} else if (str_id == "4_3") {
			str = "よし、リビングの窓のカギは閉められた。\n次はどこだ！？";
		} else if (str_id == "4_4") {
			str = "すごい走行性能と射撃精度だ!\nカギが閉まったぞ！";
		} else if (str_id == "4_5") {
			str = "影の正体はお魚さんだったか。危なかった。\nＰ-１哨戒機のおかげだ！\n水槽の向こう窓もカギがかかったぞ！";
		} else if (str_id == "4_6") {
			str = "やったぞ！しっかりカギが閉まった！\nみんなありがとう！";
		}
		
		return str;
	}

	/// <summary>
	/// Returns a fixed run of five spaces, the same as the other two getSpace methods.
	/// </summary>
	public static string getSpace(){
		return "     ";
	}
	
}

public static class OpeningTypeList{
	/// <summary>
	/// Shared by getMessage and getStoryMessage, so an unmatched call to either one returns
	/// whatever the other stored last.
	/// </summary>
	private static string str;
	
	/// <summary>
	/// no picks one of two texts for the stage: 0 gives the first and 1 the second. Any other value
	/// matches no inner branch and leaves str unchanged, even when the stage key matches.
	/// </summary>
	public static string getMessage(int no){
		// Uses the same three-character key as EndingTypeList, with the same length requirement on
		// currentStage.
		string str_id = TempData.currentStage.Substring (5, 3);
		
		if (str_id == "1_1") {
			if (no == 0) {
				str = "ここは障害物が多い。\nぶつからないように、前進！";
			} else if (no == 1) {
				str = "普通科、出動！\n彼らの能力ならこのくらいの障害物は問題ないだろ\nう。";
			}
		} else if (str_id == "1_2") {
			if (no == 0) {
				str = "大きな海が広がっている…。\n…何かしら気配が？？";
			} else if (no == 1) {
				str = "護衛艦きりしま、出動！\n周囲を見張りつつ、前進！";
			}
		}else if (str_id == "1_3") {
			if (no == 0) {
				str = "おお、ここは風が強い…\n誰もいないが扇風機が回っている。しかも「強」だ。\n風に乗っていろいろなものが飛んできて危ない！";
			} else if (no == 1) {
				str = "F-2戦闘機、出動！\n先進の技術が結集された戦闘機だ！\nうまくかわして前進せよ！";
			}
		} else if (str_id == "1_4") {
			if (no == 0) {
				str = "おや、ネコが怪我をしている。\n治療が必要だ！";
			} else if (no == 1) {
				str = "衛生科、出動！\n彼らなら安心だ。";
			}
		} else if (str_id == "1_5") {
			if (no == 0) {
				str = "着いたぞ！カラスがトマトを狙っている！\nまだ被害は無いようだ。今のうちに何とかせよ！";
			} else if (no == 1) {
				str = "歌姫の出番だ！\n彼女の歌声はとても心地よい…それが秘策だな。";
			}
		} else if (str_id == "2_1") {
			if (no == 0) {
				str = "愛犬だけじゃなく、ハムスターもお腹を空かせて\nいるようだ。\nエサをあげたいが、偽物が混じっているらしい。";
			} else if (no == 1) {
				str = "Ｅ-２Ｃ、出動！偽物をはじけ！";
			}
		} else if (str_id == "2_2") {
			if (no == 0) {
				str = "ネコもお腹を空かせているらしい。\nご飯はあの棚の上のようだ。\nちょっと刺激を与えればこぼしてあげられるはず。";
			} else if (no == 1) {
				str = "９９式自走１５５ｍｍりゅう弾砲、出動！\n手前の棚を超えるような曲射弾道で目標を狙え！\n可及的速やかに３発命中させよ！";
			}
		} else if (str_id == "2_3") {
			if (no == 0) {
				str = "水槽のお魚さんもお腹が空いて元気が無いようだ。";
			} else if (no == 1) {
				str = "そうりゅう型潜水艦、出動！\n魚雷の代わりにエサを発射せよ。";
			}
		} else if (str_id == "2_4") {
			if (no == 0) {
				str = "愛犬のエサを運ぶ必要がある！";
			} else if (no == 1) {
				str = "Ｃ-１３０Ｈ輸送機の出動だ！\n缶詰は重い、操縦が難しそうだ。\nタップで上下のバランスを取って進め！";
			}
		} else if (str_id == "2_5") {
			if (no == 0) {
				str = "缶詰の蓋を開けなければならないぞ！";
			} else if (no == 1) {
				str = "ここはアパッチ・ロングボウの出番だ！\n缶詰を撃ってフタを開けよ！";
			}
		} else if (str_id == "3_1") {
			if (no == 0) {
				str = "アヒルさんが桶の中で横たわっている！\n助けなければ！";
			} else if (no == 1) {
				str = "ＵＳ-２救難飛行艇、出動せよ！\nこれは離着水性能が抜群なんだ。";
			}
		} else if (str_id == "3_2") {
			if (no == 0) {
				str = "おや、戦闘機に武器の装備が必要なようだな。";
			} else if (no == 1) {
				str = "武器弾薬隊員、出動だ！\n装備の管理は慣れたものだからな。\n間違いなくしっかりとやってくれるだろう。";
			}
		} else if (str_id == "3_3") {
			if (no == 0) {
				str = "１円玉が落ちてるのを見つけたらしい。\nお子さんが新しい自衛隊フィギュアを買うために\nブタさん貯金箱にお金を貯めていたな。\n貯金箱に入れておいてあげると喜ぶぞ。";
			} else if (no == 1) {
				str = "０７式機動支援橋の出動だ！\n陣地を作ったり、橋を作ったりするのが得意だ。\nこれで橋を作って１円玉を運ぶんだ！";
			}
		} else if (str_id == "3_4") {
			if (no == 0) {
				str = "航海中の船舶の燃料が残りわずかだという連絡だ。\n補給しないといけないぞ。";
			} else if (no == 1) {
				str = "ましゅう型補給艦の出動だ！\n海の上を進みながら燃料の補給ができる優れもの。\nうまく並走できるかな。";
			}
		} else if (str_id == "3_5") {
			if (no == 0) {
				str = "一通り終わったようだ。\nみんな元の配置に戻ったほうがいいだろう。";
			} else if (no == 1) {
				str = "衛星可搬局装置I型の出番だ！\n衛星を中継して通信し、仲間にメッセージを送れ！";
			}
		} else if (str_id == "4_1") {
			if (no == 0) {
				str = "まずはキッチンの窓のカギからだ。\n少し換気したいのも分かるが…\nおや、泡まみれ！洗剤か！";
			} else if (no == 1) {
				str = "化学科、出動！\n除染訓練を怠らない彼らであれば、\n洗剤の泡くらい問題無いだろう。";
			}
		} else if (str_id == "4_2") {
			if (no == 0) {
				str = "次はお風呂の窓だ。\n護衛艦が行くようだが障害物があるぞ。";
			} else if (no == 1) {
				str = "護衛艦 あたごの出動だ！\nレーダーで障害物を見極めて、目的を達成せよ！";
			}
		} else if (str_id == "4_3") {
			if (no == 0) {
				str = "リビングの窓もカギがかかってないぞ。\n航空機が障害物を避けるために、\nフォローする必要があるな。";
			} else if (no == 1) {
				str = "航空管制の出番だ！\n航空機を誘導して目的地まで無事に誘導せよ！";
			}
		} else if (str_id == "4_4") {
			if (no == 0) {
				str = "今度は出窓か。\nおお障害物が飛んでくる…";
			} else if (no == 1) {
				str = "１０式戦車出動！\n機動打撃性能に優れているこの装備なら、\n障害物を避けながらカギに射撃することが\nできるだろう。";
			}
		} else if (str_id == "4_5") {
			if (no == 0) {
				str = "次は水槽の向こうの窓だな。\n隊員がロープを引っ張ってカギをかけるようだ。\n…あの影はなんだ？隊員に向かって行ってる！\n気をつけろ！";
			} else if (no == 1) {
				str = " Ｐ-１哨戒機の出番だぞ！\n水上の様子を隊員に伝えて、彼らの安全を確保せよ！";
			}
		} else if (str_id == "4_6") {
			if(no == 0){
				str = "よし、これが最後の命令になるだろう。\n玄関のドアのカギをかけるぞ。\n侵入者を防ぐため、迅速に処理しなければ！";
			} else if (no == 1) {
				str = "ペトリオット出動！\nカギに衝撃を与えてカギをかけろ！";
			}
		}
		
		return str;
	}
	
	/// <summary>
	/// Chooses by TempData.storyNo, with texts for story numbers 1 to 4; any other number returns
	/// the previous str.
	/// </summary>
	public static string getStoryMessage(int no){
		int story_id = TempData.storyNo;
		if (story_id == 1) {
			str = "ツーツー…\nベランダの家庭菜園がカラスに狙われているとの\n情報が入った。みんな現場に、急行！";
		} else if (story_id == 2) {
			str = "なになに。\n愛犬が外に侵入者らしい気配を感じたとのこと。\nエサをあげて元気にさせ、侵入を防ぐ作戦でいくぞ！";
		} else if (story_id == 3) {
			str = "おっと連絡だ。なになに…\n要請があり、部隊をいくつか派遣するようだ。\n全ては家の安全を守るため。\nみんな頼んだぞ！";
		} else if (story_id == 4) {
			str = "我が家の窓のカギがかかってないとの報告があった！\n玄関のカギもだ！\nみんな手分けしてカギをかけろ！";
		}
		
		return str;
	}

	public static string getSpace(){
		return "     ";
	}
}

/// <summary>
/// Scene singleton returning numbered sample texts; unlike the static lists, its str is a
/// per-instance field.
/// </summary>
public class TypeList : SingletonMonoBehaviour<TypeList> {
	
	string str;
	
	/// <summary>
	/// Maps no values 0 to 7 onto test strings; values outside that range return the last stored
	/// text, or null before the first match.
	/// </summary>
	public string getText(int no){
		if (no == 0) {
			str = "test";
		} else if (no == 1) {
			// The bracketed hex codes are label color markup: [FF0000] turns the following text
			// red, and [-] returns to the previous color.
			str = "このtextは\n[FF0000]testメッセージです\n[-]16進数で色指定。";
		} else if (no == 2) {
			// Each line starts with its own color code (red, green, then blue), and none of them
			// is closed.
			str = "[FF0000]繰り返し\n[00FF00]繰り返し\n[0000FF]繰り返し";
		} else if (no == 3) {
			// Cases 3 to 7 form a sequence of short strings, going from runs of z to exclamation
			// marks.
			str = "zzz.....";
		} else if (no == 4) {
			str = "zz....?";
		} else if (no == 5) {
			str = "z....??";
		} else if (no == 6) {
			str = "...???";
		} else if (no == 7) {
			str = "!!!!!";
		}
		
		return str;
	}


	public string getSpace(){
		return "     ";
	}
	
}
