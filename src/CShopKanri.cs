/*
 * Runs the village screen and its shops: the healer, the blacksmith, and the sell and buy views of
 * the weapon shop. Set_Objects_CShopKanri has to run first, because it loads the sprites, finds
 * the scene objects and fills the text tables that the other methods read. The shop _Msg methods
 * show a quote and leave the pending gold change in CDataBase.tmp_Data_int; a purchase also leaves
 * the item number, the target slot and the durability there. TiryoIn_Kaifuku and Kajiya_Syuri
 * apply the healing or repair to CDataBase's player and inventory data. When a selection is empty
 * or is a header row, the _Msg methods call Display_Village_Shop to restore that shop's default
 * text.
 */
using System;
using TMPro;
using UnityEngine;

public class CShopKanri : MonoBehaviour
{
	/// <summary>
	/// Shopkeeper portraits indexed by shop slot 0 to 3. Slots 2 and 3 hold the same sprite, since
	/// both are views of the weapon shop.
	/// </summary>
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

	/// <summary>
	/// Default text for each shop slot: 0 healer, 1 blacksmith, 2 weapon shop sell, 3 weapon shop
	/// buy. ShopNameTx and ShopNPC use the same indices.
	/// </summary>
	private string[] ShopMsgDef = new string[4];

	/// <summary>
	/// Hint texts for village menu rows. Display_Village_Shop maps SelPos 2, 3, 4, 7 and 8 to
	/// entries 0 to 4.
	/// </summary>
	private string[] SelText = new string[5];

	public void Set_Objects_CShopKanri()
	{
		BackImageSpr = Resources.Load<Sprite>("Image/background/back01");
		ShopNPC[0] = Resources.Load<Sprite>("Image/character/character_01");
		ShopNPC[1] = Resources.Load<Sprite>("Image/character/character_02");
		ShopNPC[2] = Resources.Load<Sprite>("Image/character/character_03");
		ShopNPC[3] = ShopNPC[2];
		// GameObject.Find returns null when no active object has the name, and then the
		// GetComponent calls below throw.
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
		ShopMsgDef[2] += "   持物を売りたいんですね？\n   売りたいものを選んでください。";
		ShopMsgDef[3] = "＊ いらっしゃいませ。\n   なんの御用でしょうか？\n\n";
		ShopMsgDef[3] += "   ご購入ですね。\n   欲しいものを選んでください。";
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
	/// 26 map through wShop - 1 to shop slots 0 to 3, so 23 is the healer and 26 is the weapon shop's
	/// buy view.
	/// </summary>
	public void Display_Village_Shop(int optSW, int SelPos)
	{
		if (optSW > 20 && optSW < 27)
		{
			// For optSW 23 to 26 this gives 1 to 4, and the % 10 has no effect in that range.
			// Example: 25 gives wShop 3, which selects slot 2, the sell view. For 21 and 22 the
			// result is -1 and 0, but that branch never reads wShop.
			int wShop = (optSW - 22) % 10;
			string[] wTx = new string[2];
			if (optSW <= 22)
			{
				MonsImage.GetComponent<SpriteRenderer>().enabled = false;
				MonsImageFrm.GetComponent<SpriteRenderer>().enabled = false;
				BackImage.GetComponent<SpriteRenderer>().sprite = BackImageSpr;
				// Entering the village sets FieldDB.Lv and FieldDB.Ct to 0 and uses FieldDB.Nm[0]
				// as the title.
				CDataBase.FieldDB.Lv = 0;
				CDataBase.FieldDB.Ct = 0;
				STitTMP.text = CDataBase.FieldDB.Nm[0];
				MsgTMP.text = VillageMsgDef;
				// Any other SelPos, such as 0, 5 or 6, keeps the default village message.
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
				MonsImage.GetComponent<SpriteRenderer>().sprite = ShopNPC[wShop - 1];
				MonsImage.GetComponent<SpriteRenderer>().enabled = true;
				MonsImageFrm.GetComponent<SpriteRenderer>().enabled = true;
				wTx[0] = ShopNameTx[wShop - 1];
				wTx[1] = ShopMsgDef[wShop - 1];
				// The text is assigned only when it differs, so a repeated call leaves an
				// unchanged text alone.
				if (STitTMP.text != wTx[0])
				{
					STitTMP.text = wTx[0];
				}
				if (MsgTMP.text != wTx[1])
				{
					MsgTMP.text = wTx[1];
				}
			}
		}
	}

	public void TiryoIn_Msg()
	{
		// The fee is the missing HP at 1 G per point; for example, MHP 50 and NHP 38 give 12 G. A
		// result of zero or less keeps the "no healing needed" message.
		int wFee = CDataBase.PlayerDB.MHP - CDataBase.PlayerDB.NHP;
		string wMsg = "＊ 癒しは必要なさそうですね。";
		if (wFee >= 1)
		{
			wMsg = "＊ 治療には " + wFee + " G かかります。\n\n";
			wMsg += "   お金が足りない場合は、\n";
			wMsg += "   持っているお金の分だけ回復します。\n\n";
			wMsg += "   HP 1 ポイントあたり = 1 G です。";
		}
		if (MsgTMP.text != wMsg)
		{
			MsgTMP.text = wMsg;
		}
	}

	public void TiryoIn_Kaifuku()
	{
		// Heals one point for each gold until HP reaches MHP or gold reaches 0. For example, with
		// 5 G and 12 HP missing, the player ends 7 HP short and with 0 G.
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
	/// yPos 0 restores the blacksmith's default text, yPos 1 quotes repairing every held item, and
	/// yPos 2 or more quotes only inventory slot yPos - 2.
	/// </summary>
	public void Kajiya_Msg(int yPos)
	{
		int wItmNo = 0;
		int wIdx = 0;
		int inVal = 0;
		int wUsed = 0;
		int wErr = 0;
		string wNm = "";
		string wMsg = "";
		// Zeroes the stored quote first, so the early return for yPos 0 or an empty slot leaves 0
		// rather than an older value.
		CDataBase.tmp_Data_int[0] = inVal;
		if (yPos == 1)
		{
			for (int i = 0; i < CDataBase.InvenDB.ItemNo.Length; i++)
			{
				wItmNo = CDataBase.InvenDB.ItemNo[i];
				if (wItmNo >= 1)
				{
					wIdx = Array.IndexOf(CDataBase.ItemDB.No, wItmNo);
					// Wear is durability Tai minus the remaining UseCnt. The cost is 75% of the
					// price, scaled by wear over Tai and truncated for each item before summing.
					// Example: price 200, Tai 20, UseCnt 8 gives wear 12, and 12 * 200 * 0.75 / 20
					// = 90 G.
					wUsed = CDataBase.ItemDB.Tai[wIdx] - CDataBase.InvenDB.UseCnt[i];
					inVal += (int)((double)wUsed * CDataBase.ItemDB.Gol[wIdx] * 0.75 / CDataBase.ItemDB.Tai[wIdx]);
				}
			}
			if (inVal <= 0)
			{
				wMsg = "＊ 持物全部を修理するのか？\n　 修理の必要はなさそうだが...";
			}
			if (inVal >= 1)
			{
				wMsg = "＊ 持物全部を修理するのか？\n　 " + inVal + " G で修理しよう。";
			}
		}
		else if (yPos >= 2)
		{
			wItmNo = CDataBase.InvenDB.ItemNo[yPos - 2];
			if (wItmNo <= 0)
			{
				// An empty slot is handled like yPos 0 and restores the default text.
				wErr = 1;
			}
			if (wItmNo >= 1)
			{
				wIdx = Array.IndexOf(CDataBase.ItemDB.No, wItmNo);
				wNm = CDataBase.ItemDB.Nm[wIdx];
				wUsed = CDataBase.ItemDB.Tai[wIdx] - CDataBase.InvenDB.UseCnt[yPos - 2];
				inVal = (int)((double)wUsed * CDataBase.ItemDB.Gol[wIdx] * 0.75 / CDataBase.ItemDB.Tai[wIdx]);
				if (inVal <= 0)
				{
					wMsg = "＊ " + wNm + " か？\n　 修理の必要はなさそうだ。";
				}
				if (inVal >= 1)
				{
					wMsg = "＊ " + wNm + " だな？\n　 " + inVal + " G で修理しよう。";
				}
			}
		}
		if (yPos == 0 || wErr == 1)
		{
			Display_Village_Shop(24, 0);
			return;
		}
		if (MsgTMP.text != wMsg)
		{
			MsgTMP.text = wMsg;
		}
		// Stored negated, as the change to the player's gold; a 90 G repair leaves -90. Bukiya_Msg
		// uses the same sign: positive means the player gains.
		CDataBase.tmp_Data_int[0] = inVal * -1;
	}

	/// <summary>
	/// Resets UseCnt to the full durability Tai, for every occupied slot when yPos is 1 or for slot
	/// yPos - 2 when it is 2 or more. Gold is not changed here.
	/// </summary>
	public void Kajiya_Syuri(int yPos)
	{
		if (yPos == 1)
		{
			for (int i = 0; i < CDataBase.InvenDB.ItemNo.Length; i++)
			{
				int wItmNo = CDataBase.InvenDB.ItemNo[i];
				if (wItmNo >= 1)
				{
					int wIdx = Array.IndexOf(CDataBase.ItemDB.No, wItmNo);
					CDataBase.InvenDB.UseCnt[i] = CDataBase.ItemDB.Tai[wIdx];
				}
			}
		}
		if (yPos >= 2)
		{
			int wItmNo = CDataBase.InvenDB.ItemNo[yPos - 2];
			if (wItmNo >= 1)
			{
				int wIdx = Array.IndexOf(CDataBase.ItemDB.No, wItmNo);
				CDataBase.InvenDB.UseCnt[yPos - 2] = CDataBase.ItemDB.Tai[wIdx];
			}
		}
	}

	/// <summary>
	/// ySW 1 is the sell view and quotes inventory slot yPos - 2. ySW 2 is the buy view and quotes
	/// entry yPos - 2 of tmp_Bukiya_Itm, which Bukiya_SellList fills.
	/// </summary>
	public void Bukiya_Msg(int ySW, int yPos)
	{
		int wItmNo = 0;
		int wIdx = 0;
		int inVal = 0;
		int wOldIdx = 0;
		int wTradeIn = 0;
		int wErr = 0;
		int wType = 0;
		int wSlot = 0;
		string wMsg = "";
		string wTradeTx = "";
		if (ySW == 1)
		{
			CDataBase.tmp_Data_int[0] = 0;
			if (yPos >= 2)
			{
				wItmNo = CDataBase.InvenDB.ItemNo[yPos - 2];
				if (wItmNo <= 0)
				{
					wErr = 1;
				}
				if (wItmNo >= 1)
				{
					wIdx = Array.IndexOf(CDataBase.ItemDB.No, wItmNo);
					// The resale value is half the price (integer division comes first), scaled by
					// remaining UseCnt over Tai and then truncated. Example: price 201, Tai 20,
					// UseCnt 8 gives 100 / 20 * 8 = 40 G. A fully worn item still sells for 1 G.
					inVal = (int)((float)(CDataBase.ItemDB.Gol[wIdx] / 2) / CDataBase.ItemDB.Tai[wIdx] * CDataBase.InvenDB.UseCnt[yPos - 2]);
					if (inVal <= 0)
					{
						inVal = 1;
					}
					wMsg = "＊ " + CDataBase.ItemDB.Nm[wIdx] + " ですね？\n";
					wMsg = wMsg + "　 " + inVal + " G でお引き取りしましますよ！";
					CDataBase.tmp_Data_int[0] = inVal;
					MsgTMP.text = wMsg;
				}
			}
			// yPos 0 or 1, or an empty slot, restores the default text of the sell view.
			if (yPos <= 1 || wErr == 1)
			{
				Display_Village_Shop(25, 0);
			}
			return;
		}
		if (ySW == 2)
		{
			// Slot 0 gets the net gold change, 1 the item number, 2 the target inventory slot and
			// 3 the starting durability. All four are zeroed first, so a refused or empty choice
			// leaves no stale purchase behind.
			CDataBase.tmp_Data_int[0] = 0;
			CDataBase.tmp_Data_int[1] = 0;
			CDataBase.tmp_Data_int[2] = 0;
			CDataBase.tmp_Data_int[3] = 0;
			if (yPos >= 2)
			{
				wItmNo = CDataBase.tmp_Bukiya_Itm[yPos - 2];
				if (wItmNo <= 0)
				{
					wErr = 1;
				}
				if (wItmNo >= 1)
				{
					wIdx = Array.IndexOf(CDataBase.ItemDB.No, wItmNo);
					wType = CDataBase.ItemDB.sw[wIdx];
					inVal = CDataBase.ItemDB.Gol[wIdx];
					// Item types 10 and above are handled like type 1, which takes the first free
					// slot.
					if (wType >= 10)
					{
						wType = 1;
					}
					if (wType == 1)
					{
						wSlot = -1;
						// The search stops at Length - 3, so this kind of purchase never lands in
						// the last two inventory slots. Types 2 and 3 use slots 5 and 6 directly.
						for (int i = 0; i <= CDataBase.InvenDB.ItemNo.Length - 3; i++)
						{
							if (CDataBase.InvenDB.ItemNo[i] <= 0)
							{
								wSlot = i;
								break;
							}
						}
						// wErr = 2 means no free slot. The purchase is refused and only the
						// "inventory full" message is shown.
						if (wSlot <= -1)
						{
							wErr = 2;
							wMsg = "＊ 持物がいっぱいですね。\n";
							wMsg += "   不用品はお引き取りしますよ...";
						}
					}
					if (wType == 2)
					{
						// Type 2 always targets slot 5. If that slot is occupied, the held item is
						// quoted for trade-in with the sell formula, but without the 1 G minimum.
						if (CDataBase.InvenDB.ItemNo[5] >= 1)
						{
							wOldIdx = Array.IndexOf(CDataBase.ItemDB.No, CDataBase.InvenDB.ItemNo[5]);
							wTradeIn = (int)((float)(CDataBase.ItemDB.Gol[wOldIdx] / 2) / CDataBase.ItemDB.Tai[wOldIdx] * CDataBase.InvenDB.UseCnt[5]);
							wTradeTx = "\n\n";
							wTradeTx = wTradeTx + "   装備中の " + CDataBase.ItemDB.Nm[wOldIdx] + " は、\n";
							wTradeTx = wTradeTx + "　 " + wTradeIn + " G でお引き取りします！";
						}
						wSlot = 5;
					}
					if (wType == 3)
					{
						// Type 3 does the same thing with slot 6.
						if (CDataBase.InvenDB.ItemNo[6] >= 1)
						{
							wOldIdx = Array.IndexOf(CDataBase.ItemDB.No, CDataBase.InvenDB.ItemNo[6]);
							wTradeIn = (int)((float)(CDataBase.ItemDB.Gol[wOldIdx] / 2) / CDataBase.ItemDB.Tai[wOldIdx] * CDataBase.InvenDB.UseCnt[6]);
							wTradeTx = "\n\n";
							wTradeTx = wTradeTx + "   装備中の " + CDataBase.ItemDB.Nm[wOldIdx] + " は、\n";
							wTradeTx = wTradeTx + "　 " + wTradeIn + " G でお引き取りします！";
						}
						wSlot = 6;
					}
					if (wErr <= 0)
					{
						wMsg = "＊ " + CDataBase.ItemDB.Nm[wIdx] + " ですか？\n";
						wMsg = wMsg + "　 " + inVal + " G でお譲りしますよ!" + wTradeTx;
						// The net change is trade-in minus price; buying a 300 G item while
						// trading in one worth 40 G stores -260.
						CDataBase.tmp_Data_int[0] = wTradeIn - inVal;
						CDataBase.tmp_Data_int[1] = wItmNo;
						CDataBase.tmp_Data_int[2] = wSlot;
						CDataBase.tmp_Data_int[3] = CDataBase.ItemDB.Tai[wIdx];
						MsgTMP.text = wMsg;
					}
				}
			}
			// A header row or an empty stock entry restores the buy view's default text.
			if (yPos <= 1 || wErr == 1)
			{
				Display_Village_Shop(26, 0);
			}
			else if (wErr == 2)
			{
				MsgTMP.text = wMsg;
			}
		}
	}

	/// <summary>
	/// Fills the stock list with every ItemDB number whose Add is 3, packed from index 0 in ItemDB
	/// order, after clearing the old entries. tmp_Bukiya_Cre set to 1 marks the list as built, so
	/// later calls keep it until the flag goes back to 0.
	/// </summary>
	public void Bukiya_SellList()
	{
		int wCnt = 0;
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
					CDataBase.tmp_Bukiya_Itm[wCnt] = CDataBase.ItemDB.No[j];
					wCnt++;
				}
			}
		}
		CDataBase.tmp_Bukiya_Cre = 1;
	}
}
