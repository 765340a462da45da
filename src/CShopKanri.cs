using System;
using TMPro;
using UnityEngine;

/// <summary>
/// Drives the village screen and its four shop views. Some results are passed back through
/// CDataBase.tmp_Data_int for the caller to apply.
/// </summary>
public class CShopKanri : MonoBehaviour
{
	private Sprite[] ShopNPC = new Sprite[4];

	private Sprite BackImageSpr;

	private GameObject BackImage;

	private GameObject MonsImage;

	private GameObject MonsImageFrm;

	private GameObject MsgTx;

	private GameObject HelpTx;

	private GameObject STitTx;

	private TextMeshProUGUI MsgTMP;

	private TextMeshProUGUI HelpTMP;

	private TextMeshProUGUI STitTMP;

	private string VillageMsgDef = "";

	private string[] ShopNameTx = new string[4];

	private string[] ShopMsgDef = new string[4];

	private string[] SelText = new string[5];

	/// <summary>
	/// Must run before any other method here. Each GameObject.Find needs its object active in the
	/// scene, or the GetComponent calls that follow will throw.
	/// </summary>
	public void Set_Objects_CShopKanri()
	{
		BackImageSpr = Resources.Load<Sprite>("Image/background/back01");
		ShopNPC[0] = Resources.Load<Sprite>("Image/character/character_01");
		ShopNPC[1] = Resources.Load<Sprite>("Image/character/character_02");
		ShopNPC[2] = Resources.Load<Sprite>("Image/character/character_03");
		// Selling and buying are two views of the same weapon shop, so slots 2 and 3 share one
		// keeper sprite.
		ShopNPC[3] = ShopNPC[2];
		BackImage = GameObject.Find("BackImage");
		MonsImageFrm = GameObject.Find("MonsImage_Frm");
		MonsImage = GameObject.Find("MonsImage");
		MsgTx = GameObject.Find("MsgTx");
		HelpTx = GameObject.Find("HelpTx");
		STitTx = GameObject.Find("STitleTx");
		MsgTMP = MsgTx.GetComponent<TextMeshProUGUI>();
		HelpTMP = HelpTx.GetComponent<TextMeshProUGUI>();
		STitTMP = STitTx.GetComponent<TextMeshProUGUI>();
		VillageMsgDef = "拠点の村にいる。\n準備を整えて早く魔王を討伐しよう…";
		ShopMsgDef[0] = "＊ ここは治療院です。\n   正しき者の傷を癒しましょう。";
		ShopMsgDef[1] = "＊ ここは鍛冶屋だ。\n   なにを修理するんだ？";
		ShopMsgDef[2] = "＊ いらっしゃいませ。\n   なんの御用でしょうか？\n\n";
		CShopKanri cShopKanri = this;
		cShopKanri.ShopMsgDef[2] = cShopKanri.ShopMsgDef[2] + "   持物を売りたいんですね？\n   売りたいものを選んでください。";
		ShopMsgDef[3] = "＊ いらっしゃいませ。\n   なんの御用でしょうか？\n\n";
		CShopKanri cShopKanri2 = this;
		cShopKanri2.ShopMsgDef[3] = cShopKanri2.ShopMsgDef[3] + "   ご購入ですね。\n   欲しいものを選んでください。";
		ShopNameTx[0] = "治療院";
		ShopNameTx[1] = "鍛冶屋";
		ShopNameTx[2] = "武器屋（売却）";
		ShopNameTx[3] = "武器屋（購入）";
		SelText[0] = "負傷したら治療院で回復だ。\n傷を負った状態では魔物と戦えない。";
		SelText[1] = "道具を修理するなら鍛冶屋だ。\n貴重なアイテムは捨てずに大事にしよう。";
		SelText[2] = "基本的な装備なら武器屋で揃う。\n不要なものは下取りして貰おう。";
		SelText[3] = "保存しているデータを読み込みます。";
		SelText[4] = "現在のデータを書き込みます。";
	}

	/// <summary>
	/// optSW is only acted on from 21 to 26. Values 21 and 22 show the village itself. Values 23 to
	/// 26 map through num - 1 to shop slots 0 to 3, so 23 is the healer and 26 is the weapon shop's
	/// buy view.
	/// </summary>
	public void Display_Village_Shop(int optSW, int SelPos)
	{
		if (optSW > 20 && optSW < 27)
		{
			int num = (optSW - 22) % 10;
			string[] array = new string[2];
			if (optSW <= 22)
			{
				MonsImage.GetComponent<SpriteRenderer>().enabled = false;
				MonsImageFrm.GetComponent<SpriteRenderer>().enabled = false;
				BackImage.GetComponent<SpriteRenderer>().sprite = BackImageSpr;
				// Entering the village resets the field level and counter to 0.
				CDataBase.FieldDB.Lv = 0;
				CDataBase.FieldDB.Ct = 0;
				STitTMP.text = CDataBase.FieldDB.Nm[0];
				MsgTMP.text = VillageMsgDef;
				// Only SelPos 2, 3, 4, 7 and 8 have hint text. Every other position keeps the
				// default village message.
				if (SelPos == 2)
				{
					MsgTMP.text = SelText[0];
				}
				if (SelPos == 3)
				{
					MsgTMP.text = SelText[1];
				}
				if (SelPos == 4)
				{
					MsgTMP.text = SelText[2];
				}
				if (SelPos == 7)
				{
					MsgTMP.text = SelText[3];
				}
				if (SelPos == 8)
				{
					MsgTMP.text = SelText[4];
				}
			}
			else
			{
				MonsImage.GetComponent<SpriteRenderer>().sprite = ShopNPC[num - 1];
				MonsImage.GetComponent<SpriteRenderer>().enabled = true;
				MonsImageFrm.GetComponent<SpriteRenderer>().enabled = true;
				array[0] = ShopNameTx[num - 1];
				array[1] = ShopMsgDef[num - 1];
				// The text is only assigned when it changes, so TextMeshPro does not rebuild the
				// mesh every frame.
				if (STitTMP.text != array[0])
				{
					STitTMP.text = array[0];
				}
				if (MsgTMP.text != array[1])
				{
					MsgTMP.text = array[1];
				}
			}
		}
	}

	public void TiryoIn_Msg()
	{
		// The fee is 1 G per missing HP, so a player at full HP pays nothing and sees the "no
		// healing needed" line.
		int num = CDataBase.PlayerDB.MHP - CDataBase.PlayerDB.NHP;
		string text = "＊ 癒しは必要なさそうですね。";
		if (num >= 1)
		{
			text = "＊ 治療には " + num + " G かかります。\n\n";
			text += "   お金が足りない場合は、\n";
			text += "   持っているお金の分だけ回復します。\n\n";
			text += "   HP 1 ポイントあたり = 1 G です。";
		}
		if (MsgTMP.text != text)
		{
			MsgTMP.text = text;
		}
	}

	/// <summary>
	/// Heals one HP per gold and stops when gold reaches 0, so low funds give a partial heal. For
	/// example, NHP 30, MHP 50 and Gld 12 end as NHP 42 and Gld 0.
	/// </summary>
	public void TiryoIn_Kaifuku()
	{
		for (int i = CDataBase.PlayerDB.NHP; i < CDataBase.PlayerDB.MHP; i++)
		{
			if (CDataBase.PlayerDB.Gld <= 0)
			{
				break;
			}
			CDataBase.PlayerDB.NHP++;
			CDataBase.PlayerDB.Gld--;
		}
	}

	/// <summary>
	/// yPos 1 prices repairing every item, and yPos 2 and up price inventory slot yPos - 2. The
	/// cost is returned negated in tmp_Data_int[0] as a gold change; 0 means there is nothing to
	/// charge.
	/// </summary>
	public void Kajiya_Msg(int yPos)
	{
		int num = 0;
		int num2 = 0;
		int inVal = 0;
		int num4 = 0;
		int num5 = 0;
		string text = "";
		string str = "";
		// Clears the pending cost first, so an early return below leaves no stale price.
		CDataBase.tmp_Data_int[0] = inVal;
		if (yPos == 1)
		{
			for (int i = 0; i < CDataBase.InvenDB.ItemNo.Length; i++)
			{
				num = CDataBase.InvenDB.ItemNo[i];
				if (num >= 1)
				{
					num2 = Array.IndexOf(CDataBase.ItemDB.No, num);
					// UseCnt is the durability left, since a repair sets it back to Tai. This
					// value is the durability that has been used up.
					num4 = CDataBase.ItemDB.Tai[num2] - CDataBase.InvenDB.UseCnt[i];
					// Each item is priced at 75% of its value, scaled by the share of durability
					// used, and truncated per item. With Tai 20, UseCnt 12 and Gol 100: 8 * 100 *
					// 0.75 / 20 = 30 G. Light wear can truncate to 0 G.
					inVal += (int)((double)num4 * (double)CDataBase.ItemDB.Gol[num2] * 0.75 / (double)CDataBase.ItemDB.Tai[num2]);
				}
			}
			if (inVal <= 0)
			{
				str = "＊ 持物全部を修理するのか？\n　 修理の必要はなさそうだが...";
			}
			if (inVal >= 1)
			{
				str = "＊ 持物全部を修理するのか？\n　 " + inVal + " G で修理しよう。";
			}
		}
		else if (yPos >= 2)
		{
			num = CDataBase.InvenDB.ItemNo[yPos - 2];
			if (num <= 0)
			{
				num5 = 1;
			}
			if (num >= 1)
			{
				num2 = Array.IndexOf(CDataBase.ItemDB.No, num);
				text = CDataBase.ItemDB.Nm[num2];
				num4 = CDataBase.ItemDB.Tai[num2] - CDataBase.InvenDB.UseCnt[yPos - 2];
				inVal = (int)((double)num4 * (double)CDataBase.ItemDB.Gol[num2] * 0.75 / (double)CDataBase.ItemDB.Tai[num2]);
				if (inVal <= 0)
				{
					str = "＊ " + text + " か？\n　 修理の必要はなさそうだ。";
				}
				if (inVal >= 1)
				{
					str = "＊ " + text + " だな？\n　 " + inVal + " G で修理しよう。";
				}
			}
		}
		// yPos 0, or an empty slot, falls back to the blacksmith's default view.
		if (yPos == 0 || num5 == 1)
		{
			Display_Village_Shop(24, 0);
			return;
		}
		if (MsgTMP.text != str)
		{
			MsgTMP.text = str;
		}
		CDataBase.tmp_Data_int[0] = inVal * -1;
	}

	/// <summary>
	/// Restores full durability with no gold check. The caller applies the cost from Kajiya_Msg
	/// separately.
	/// </summary>
	public void Kajiya_Syuri(int yPos)
	{
		if (yPos == 1)
		{
			for (int i = 0; i < CDataBase.InvenDB.ItemNo.Length; i++)
			{
				int num = CDataBase.InvenDB.ItemNo[i];
				if (num >= 1)
				{
					int num2 = Array.IndexOf(CDataBase.ItemDB.No, num);
					CDataBase.InvenDB.UseCnt[i] = CDataBase.ItemDB.Tai[num2];
				}
			}
		}
		if (yPos >= 2)
		{
			int num3 = CDataBase.InvenDB.ItemNo[yPos - 2];
			if (num3 >= 1)
			{
				int num4 = Array.IndexOf(CDataBase.ItemDB.No, num3);
				CDataBase.InvenDB.UseCnt[yPos - 2] = CDataBase.ItemDB.Tai[num4];
			}
		}
	}

	/// <summary>
	/// ySW 1 is selling from inventory slot yPos - 2. ySW 2 is buying from the shop list entry yPos
	/// - 2. yPos 0 or 1, or an empty entry, shows the shop's default view.
	/// </summary>
	public void Bukiya_Msg(int ySW, int yPos)
	{
		int num = 0;
		int num2 = 0;
		int inVal = 0;
		int num3 = 0;
		int num4 = 0;
		int num5 = 0;
		int num6 = 0;
		int num7 = 0;
		string text = "";
		string str = "";
		if (ySW == 1)
		{
			CDataBase.tmp_Data_int[0] = 0;
			if (yPos >= 2)
			{
				num = CDataBase.InvenDB.ItemNo[yPos - 2];
				if (num <= 0)
				{
					num5 = 1;
				}
				if (num >= 1)
				{
					num2 = Array.IndexOf(CDataBase.ItemDB.No, num);
					// Half the value is taken with integer division before the float math. With
					// Gol 101, Tai 20 and UseCnt 10: 50 / 20 * 10 = 25 G.
					inVal = (int)((float)(CDataBase.ItemDB.Gol[num2] / 2) / (float)CDataBase.ItemDB.Tai[num2] * (float)CDataBase.InvenDB.UseCnt[yPos - 2]);
					if (inVal <= 0)
					{
						// A sale always pays at least 1 G, even for a fully worn item.
						inVal = 1;
					}
					text = "＊ " + CDataBase.ItemDB.Nm[num2] + " ですね？\n";
					text = text + "　 " + inVal + " G でお引き取りしましますよ！";
					CDataBase.tmp_Data_int[0] = inVal;
					MsgTMP.text = text;
				}
			}
			if (yPos <= 1 || num5 == 1)
			{
				Display_Village_Shop(25, 0);
			}
			return;
		}
		if (ySW == 2)
		{
			CDataBase.tmp_Data_int[0] = 0;
			CDataBase.tmp_Data_int[1] = 0;
			CDataBase.tmp_Data_int[2] = 0;
			CDataBase.tmp_Data_int[3] = 0;
			if (yPos >= 2)
			{
				num = CDataBase.tmp_Bukiya_Itm[yPos - 2];
				if (num <= 0)
				{
					num5 = 1;
				}
				if (num >= 1)
				{
					num2 = Array.IndexOf(CDataBase.ItemDB.No, num);
					num6 = CDataBase.ItemDB.sw[num2];
					inVal = CDataBase.ItemDB.Gol[num2];
					// Item types of 10 and above are treated like type 1 and go into a free
					// inventory slot.
					if (num6 >= 10)
					{
						num6 = 1;
					}
					if (num6 == 1)
					{
						num7 = -1;
						for (int i = 0; i <= CDataBase.InvenDB.ItemNo.Length - 3; i++)
						{
							if (CDataBase.InvenDB.ItemNo[i] <= 0)
							{
								num7 = i;
								break;
							}
						}
						// num5 = 2 means no free slot. The purchase is refused and only the
						// "inventory full" message is shown.
						if (num7 <= -1)
						{
							num5 = 2;
							text = "＊ 持物がいっぱいですね。\n";
							text += "   不用品はお引き取りしますよ...";
						}
					}
					// Types 2 and 3 replace the item equipped in slot 5 or slot 6. That item is
					// traded in at the sell formula, and the trade-in value is added to the
					// message.
					if (num6 == 2)
					{
						if (CDataBase.InvenDB.ItemNo[5] >= 1)
						{
							num3 = Array.IndexOf(CDataBase.ItemDB.No, CDataBase.InvenDB.ItemNo[5]);
							num4 = (int)((float)(CDataBase.ItemDB.Gol[num3] / 2) / (float)CDataBase.ItemDB.Tai[num3] * (float)CDataBase.InvenDB.UseCnt[5]);
							str = "\n\n";
							str = str + "   装備中の " + CDataBase.ItemDB.Nm[num3] + " は、\n";
							str = str + "　 " + num4 + " G でお引き取りします！";
						}
						num7 = 5;
					}
					if (num6 == 3)
					{
						if (CDataBase.InvenDB.ItemNo[6] >= 1)
						{
							num3 = Array.IndexOf(CDataBase.ItemDB.No, CDataBase.InvenDB.ItemNo[6]);
							num4 = (int)((float)(CDataBase.ItemDB.Gol[num3] / 2) / (float)CDataBase.ItemDB.Tai[num3] * (float)CDataBase.InvenDB.UseCnt[6]);
							str = "\n\n";
							str = str + "   装備中の " + CDataBase.ItemDB.Nm[num3] + " は、\n";
							str = str + "　 " + num4 + " G でお引き取りします！";
						}
						num7 = 6;
					}
					if (num5 <= 0)
					{
						text = "＊ " + CDataBase.ItemDB.Nm[num2] + " ですか？\n";
						text = text + "　 " + inVal + " G でお譲りしますよ!" + str;
						// Hands the purchase to the caller. Index 0 is the net gold change
						// (trade-in minus price), 1 is the item number, 2 is the target slot, and
						// 3 is the new item's full durability.
						CDataBase.tmp_Data_int[0] = num4 - inVal;
						CDataBase.tmp_Data_int[1] = num;
						CDataBase.tmp_Data_int[2] = num7;
						CDataBase.tmp_Data_int[3] = CDataBase.ItemDB.Tai[num2];
						MsgTMP.text = text;
					}
				}
			}
			if (yPos <= 1 || num5 == 1)
			{
				Display_Village_Shop(26, 0);
			}
			else if (num5 == 2)
			{
				MsgTMP.text = text;
			}
		}
	}

	/// <summary>
	/// Builds the buy list only once, gated by tmp_Bukiya_Cre. It takes every ItemDB entry with Add
	/// == 3, in table order. More such entries than tmp_Bukiya_Itm can hold would throw.
	/// </summary>
	public void Bukiya_SellList()
	{
		int num = 0;
		if (CDataBase.tmp_Bukiya_Cre == 0)
		{
			for (int i = 0; i < CDataBase.tmp_Bukiya_Itm.Length; i++)
			{
				CDataBase.tmp_Bukiya_Itm[i] = 0;
			}
			for (int j = 0; j < CDataBase.ItemDB.No.Length; j++)
			{
				if (CDataBase.ItemDB.Add[j] == 3)
				{
					CDataBase.tmp_Bukiya_Itm[num] = CDataBase.ItemDB.No[j];
					num++;
				}
			}
		}
		CDataBase.tmp_Bukiya_Cre = 1;
	}
}
