/*
 * Resolves inventory item use during a turn, repairs, drops and equipment slots, and the item
 * detail panel, reading and writing the static tables in CDataBase and the current battle record
 * CBattle.tBtl. Set_Objects_CItemKanri must run before anything else, because every other method
 * uses the scene objects and sibling components it caches. ItemUseProc builds one message while it
 * plays out a turn in this order: the monster acts first if it is faster, then the item takes
 * effect by type code, then the monster acts if it is slower, then poison deals its damage. After
 * that the timed buffs wear off and the status display is redrawn. ItemNo and UseCnt are parallel
 * arrays, with slots 0 to 4 for carried items and slots 5 and 6 for armour and shield.
 */
using UnityEngine;
using System;
using TMPro;

public class CItemKanri : MonoBehaviour
{
	/// <summary>
	/// Set to 1 by ItemStatus_Disp only when it hid a visible monster sprite, so ItemStatus_Delete
	/// knows whether to show it again.
	/// </summary>
	int MonsDispSt;
	GameObject MonsImage_Frm;
	GameObject MonsImage;

	GameObject ItemStatus_Frm;
	GameObject ItemStatus;
	GameObject ItemStatus_Tx;

	// TextMeshProUGUI 
	GameObject STitleTx;
	GameObject MsgTx;
	GameObject HelpTx;
	private TextMeshProUGUI StitleTMP;
	private TextMeshProUGUI MsgTMP;
	private TextMeshProUGUI HelpTMP;

	CBattle cBattle;
	CSub cSub;

	CSoundKanri cSound;
	
    /// <summary>
    /// The scene objects are looked up by name, so they must exist and be active when this runs.
    /// cSub and cBattle must be components on this same GameObject.
    /// </summary>
    public void Set_Objects_CItemKanri()
    {
    	// モンスター画像
    	MonsImage_Frm = GameObject.Find("MonsImage_Frm");
    	MonsImage = GameObject.Find("MonsImage");
    	// アイテム詳細表示用
		ItemStatus_Frm = GameObject.Find("ItemStatus_Frm");
		ItemStatus = GameObject.Find("ItemStatus");
		ItemStatus_Tx = GameObject.Find("ItemStatus_Tx");

		// TMP
		STitleTx = GameObject.Find("STitleTx");
		MsgTx = GameObject.Find("MsgTx");
		HelpTx = GameObject.Find("HelpTx");
		StitleTMP = STitleTx.GetComponent<TextMeshProUGUI>();
		MsgTMP = MsgTx.GetComponent<TextMeshProUGUI>();
		HelpTMP = HelpTx.GetComponent<TextMeshProUGUI>();

    	cSub = GetComponent<CSub>();
    	cBattle = GetComponent<CBattle>();

    	cSound = GameObject.Find("Script_Sound").GetComponent<CSoundKanri>();
    }

    // アイテム使う
    public void ItemUseProc(int wPos)
    {
    	int iNo = 0;
		int k = 0;
		int wIyo = 0;
		int wRecov = 0;
		int wPrm = 0;
		string Msg = "";

		if (wPos >= 2 && wPos <= 8)
		{
	    	// wPos 2..8 maps to inventory index wPos-2, so wPos 2 is slot 0 and wPos 7 is the
	    	// shield slot 6.
	    	iNo = CDataBase.InvenDB.ItemNo[wPos-2];

		    // Array.IndexOf returns -1 when the number is not in ItemDB. That gives a negative
		    // wIyo below, so no item branch runs.
		    k = Array.IndexOf(CDataBase.ItemDB.No,iNo);		// アイテムＤＢ配列番号

		    // An empty slot leaves before any turn processing, so the monster does not get a free
		    // action and poison does not tick.
		    if (iNo <= 0)
		    {
		        return;
		    }

		    // Only runs for real slots, before the speed comparisons below read
		    // CBattle.tBtl.PC_SPD.
		    cBattle.Get_PlayerSPD(wPos);
		}
		else if (wPos == 99)
		{
			// This is a sleep turn. A speed of -999 makes the monster act first against any
			// monster speed above -999. k = -999 makes wIyo negative, so no item effect is
			// applied.
			CBattle.tBtl.PC_SPD = -999;
			k = -999;
		}

	    // tmp_Battle_SW is 0 outside battle, and in battle it is 1 or more (3 is set below when
	    // the monster falls). The check at 336 uses the opposite test (>=), so a living monster
	    // acts at most once per call.
	    if (CDataBase.tmp_Battle_SW >= 1)
	    {
	    	// プレイヤーのスピードがモンスターよりさいていなら
	    	if (CBattle.tBtl.PC_SPD < CBattle.tBtl.SPD)
		    {
				// プレイヤーが速く行動できなかったのでモンスターの攻撃
				Msg = Msg + cBattle.MonsterAct() + "\n\n";
		    }
	        // プレイヤーがやられたら戻る
	        if ( CDataBase.PlayerDB.NHP <= 0 )
	        {
	            // Death ends the call here, so poison damage and buff decay are skipped.
	            cBattle.Death_PlayerProc(Msg);
	            return;
	        }

		    // 20200604追加
		    if ( wPos == 99)
	        {
	            Msg += "あなたは眠っている...";
	            // SleepSW counts the sleeping turns left. The player wakes on the call that brings
	            // it to 0.
	            CDataBase.PlayerDB.SleepSW--;

	            if (CDataBase.PlayerDB.SleepSW <= 0)
	            {
	            	Msg += "\nあなたは目を醒ました！";
	            }

	            MsgTMP.text = Msg;

	            cSub.Display_PcStatus();
	        }
	    }
			
		// Covers both the sleep turn (-999) and an item number missing from ItemDB (-1).
		if ( k < 0)
		{
			wIyo = k;
		}
		else
		{
			wIyo = CDataBase.ItemDB.sw[k];
		}

		// Type codes used here: 1 weapon, 2 armour, 3 shield, 7 repair, 11/21 attack, 12/22 HP
		// heal, 13/23 Pow up, 14/24 Def up, 15/25 antidote, 16/26 sleep. The 2x codes take the
		// same branch as their 1x counterparts.
		if (wIyo == 1)
		{
		    // Swinging a weapon outside battle costs no durability. In battle, the weapon attacks
		    // without checking UseCnt first and then loses 1 durability.
		    if (CDataBase.tmp_Battle_SW == 0)
		    {
		    	Msg = Msg + CDataBase.ItemDB.Nm[k] + " を振り回したが\n";
		        Msg += "効果は無かった...";
		        cSound.SEPlay(null,2);
		    }
		    else if (CDataBase.tmp_Battle_SW >= 1)
		    {
		        // 戦闘中
		        Msg = Msg + cBattle.PlayerAct_Attack(iNo,wPos) + "\n\n";
		        ItemTaikyu_sub(wPos);
		        cSound.SEPlay(null,8);
		    }
		}
		else if (wIyo == 2)
		{
			Msg = Msg + CDataBase.ItemDB.Nm[k] + " を装備している。\n";
		    Msg += "しっかりと身体を守ってくれるだろう...\n\n";
		    cSound.SEPlay(null,2);
		}
		else if (wIyo == 3)
		{
			Msg = Msg + CDataBase.ItemDB.Nm[k] + " を装備している。\n";
		    Msg += "敵の攻撃を防いでくれるだろう...\n\n";
		    cSound.SEPlay(null,2);
		}
		else if (wIyo == 7)
		{
		    // UseCnt here is the repair item's own durability. It is spent only when
		    // ItemTaikyu_Kaifuku reports that some other item was actually below its maximum.
		    if (CDataBase.InvenDB.UseCnt[wPos-2] <= 0)
		    {
		        Msg = Msg + CDataBase.ItemDB.Nm[k] + " は使用できない！\n";
		        cSound.SEPlay(null,2);
		    }
		    else if ( ItemTaikyu_Kaifuku(wPos) == 1 )
		    {
		        Msg = Msg + CDataBase.ItemDB.Nm[k] + " を使った。\n";
		        Msg += "各アイテムの耐久値が回復した！\n\n";
		        ItemTaikyu_sub(wPos);
		        cSound.SEPlay(null,5);
		    }
		    else
		    {
		    	Msg = Msg + CDataBase.ItemDB.Nm[k] + " は道具を修理する。\n";
		        Msg += "いまは修理の必要はなさそうだ。\n\n";
		        cSound.SEPlay(null,2);
		    }
		}
		else if (wIyo == 11 || wIyo == 21)
		{
			// 攻撃アイテム
		    if (CDataBase.tmp_Battle_SW == 0)
		    {
		    	Msg = Msg + CDataBase.ItemDB.Nm[k] + " は攻撃魔法の道具だ。\n";
		        Msg += "モンスターに使おう...";
		        cSound.SEPlay(null,2);
		    }
		    else if (CDataBase.tmp_Battle_SW >= 1)
		    {
		        // 戦闘中
				if (CDataBase.InvenDB.UseCnt[wPos-2] <= 0)
		        {
		            Msg = Msg + CDataBase.ItemDB.Nm[k] + " は使用できない！\n";
		            cSound.SEPlay(null,2);
		        }
		        else
		        {
		            // The attack item costs 1 durability per use, but only while its UseCnt is
		            // above 0.
		            Msg = Msg + cBattle.PlayerAct_AttackZoku(iNo) + "\n";
		            //耐久値を減らす
		            ItemTaikyu_sub(wPos);
		        }
		    }
		}
		else if (wIyo == 12 || wIyo == 22)
		{
			// Ｈｐ回復
		    if (CDataBase.InvenDB.UseCnt[wPos-2] <= 0)
		    {
		        Msg = Msg + CDataBase.ItemDB.Nm[k] + " は使用できない！\n";
		        cSound.SEPlay(null,2);
		    }
		    else
		    {
		        // wIyo is reused to hold the heal amount parsed from the item's Prm string.
		        wIyo = CCommon.fParam(CDataBase.ItemDB.Prm[k]);
		        wRecov = CDataBase.PlayerDB.NHP;
		        
		        CDataBase.PlayerDB.NHP = CDataBase.PlayerDB.NHP + wIyo;

		        if (CDataBase.PlayerDB.NHP > CDataBase.PlayerDB.MHP)
		        {
		            CDataBase.PlayerDB.NHP = CDataBase.PlayerDB.MHP;
		        }

		        // Gives the real gain after the MHP cap. For example, NHP 40, MHP 50 and a heal of
		        // 15 give 55, which is capped to 50, so the message reports 10.
		        wRecov = CDataBase.PlayerDB.NHP - wRecov;

		        Msg = Msg + CDataBase.ItemDB.Nm[k] + " を使用した！\n";
		        Msg = Msg + "ＨＰが " + wRecov + " 回復した！\n\n";

		        ItemTaikyu_sub(wPos);
		        cSound.SEPlay(null,5);
		    }
		}
		else if (wIyo == 13 || wIyo == 14 || wIyo == 23 || wIyo == 24)
		{
			// オールアップ　13攻撃、14防御
			if (CDataBase.InvenDB.UseCnt[wPos-2] <= 0)
		    {
		        Msg = Msg + CDataBase.ItemDB.Nm[k] + " は使用できない！\n";
		        cSound.SEPlay(null,2);
		    }
		    else
		    {
		        // The extra 1 is used up by the buff decay at the end of this same call, so the
		        // player keeps exactly the parameter. For example, parameter 5 adds 6 to Pow_Add,
		        // the message says 5, and 5 remains after the turn.
		        wPrm = CCommon.fParam(CDataBase.ItemDB.Prm[k]) + 1;	// ＋１のほうが表記がわかりやすいので
		        Msg = Msg + CDataBase.ItemDB.Nm[k] + " を使用した。\n";

		        if (wIyo == 13 || wIyo == 23)
		        {
		            CDataBase.PlayerDB.Pow_Add = CDataBase.PlayerDB.Pow_Add + wPrm;
		            Msg = Msg + "Powが一時的に " + (wPrm-1) + "上がった！";

		            // The cap of 31 becomes 30 after this turn's decrement. For example, Pow_Add
		            // 28 plus 6 is 34, which is capped to 31 and ends the turn at 30.
		            if (CDataBase.PlayerDB.Pow_Add >= 30 + 1)
		            {
		                CDataBase.PlayerDB.Pow_Add = 30 + 1;
		                Msg = Msg + " (Max30まで)";
		            }
		            Msg = Msg + "\n\n";
		        }
		        else
		        {
		            CDataBase.PlayerDB.Def_Add = CDataBase.PlayerDB.Def_Add + wPrm;
		            Msg = Msg + "Defが一時的に " + (wPrm-1) + "上がった！";

		            if (CDataBase.PlayerDB.Def_Add >= 30 + 1)
		            {
		                CDataBase.PlayerDB.Def_Add = 30 + 1;
		                Msg = Msg + " (Max30まで)";
		            }
		            Msg = Msg + "\n\n";
		        }

		        ItemTaikyu_sub(wPos);
		        cSound.SEPlay(null,13);
		    }
		}
		else if (wIyo == 15 || wIyo == 25)
		{
			// 毒消し
			if (CDataBase.InvenDB.UseCnt[wPos-2] <= 0)
		    {
		        Msg = Msg + CDataBase.ItemDB.Nm[k] + " は使用できない！\n";
		        cSound.SEPlay(null,2);
		    }
		    else if (CDataBase.PlayerDB.PoisonSW >= 1)
		    {
		        Msg = Msg + CDataBase.ItemDB.Nm[k] + " を使用した。\n";
		        Msg += "身体から毒が消え去った！";
		        CDataBase.PlayerDB.PoisonSW = 0;

		        ItemTaikyu_sub(wPos);
		        cSound.SEPlay(null,5);
		    }
		    else
		    {
		        Msg = Msg + CDataBase.ItemDB.Nm[k] + " は使用できない。\n";
		        Msg += "毒に侵されたら使おう...";
		        cSound.SEPlay(null,2);
		    }
		}
		else if (wIyo == 16 || wIyo == 26)
		{
			// 眠りの種や眠りの魔法書
			if (CDataBase.tmp_Battle_SW == 0)
		    {
		    	Msg = Msg + CDataBase.ItemDB.Nm[k] + " は敵を眠らせる。\n";
		        Msg += "戦闘中に使用しよう...\n";
		        cSound.SEPlay(null,2);
		    }
		    else if (CDataBase.InvenDB.UseCnt[wPos-2] <= 0)
		    {
		        Msg = Msg + CDataBase.ItemDB.Nm[k] + " は使用できない！\n\n";
		        cSound.SEPlay(null,2);
		    }
		    else
		    {
		        Msg = Msg + CDataBase.ItemDB.Nm[k] + " を使用した。\n";
		        // ボス
		        if (CBattle.tBtl.Zd6 >= 1)
		        {
		            Msg = Msg + "しかし " + CBattle.tBtl.Nm;
		            Msg += "には効かない！\n\n";
		        }
		        else
		        {
		            Msg = Msg + CBattle.tBtl.Nm + " は眠った！\n\n";
		            // The parsed parameter is added to the monster's Kns counter, so repeated uses
		            // stack.
		            CBattle.tBtl.Kns = CBattle.tBtl.Kns + CCommon.fParam(CDataBase.ItemDB.Prm[k]);
		        }

		        ItemTaikyu_sub(wPos);
		        cSound.SEPlay(null,13);
		    }
		}

		if (CDataBase.tmp_Battle_SW >= 1)
	    {
	    	// A defeated monster gets no reply. Setting tmp_Battle_SW to 3 marks the battle as
	    	// won.
	    	if (CBattle.tBtl.NHP <= 0)
		    {
				Msg = Msg + CBattle.tBtl.Nm + " を倒した！\n";
		        CDataBase.tmp_Battle_SW = 3;
		    }
		    else
		    {
		    	// プレイヤーのほうが速い場合
		        if (CBattle.tBtl.PC_SPD >= CBattle.tBtl.SPD)
		    	{
				        Msg = Msg + cBattle.MonsterAct() + "\n";
		        }

		        // プレイヤーがやられたら戻る
		        if (CDataBase.PlayerDB.NHP <= 0)
		        {
		            cBattle.Death_PlayerProc(Msg);
		            cSub.Display_PcStatus();
		            return;
		        }
			}
		}

		// PoisonSW counts the poisoned turns left. Each call that gets this far costs 1 HP, in or
		// out of battle and on sleep turns.
		if (CDataBase.PlayerDB.PoisonSW >= 1)
	    {
	        CDataBase.PlayerDB.NHP--;
	        CDataBase.PlayerDB.PoisonSW--;

	        Msg += "毒に蝕まれ 1のダメージ！";

	        if (CDataBase.PlayerDB.NHP <= 0)
	        {
	            cBattle.Death_PlayerProc(Msg);
	            cSub.Display_PcStatus();
	            return;
	        }
    	}


    	// Msg can stay empty only when no branch above wrote anything, and then the previous
    	// message is left on screen.
    	if (Msg != "")
	    {
	        MsgTMP.text = Msg;
	    }

	    // Pow_Add and Def_Add act as turn counters: every completed call lowers each by 1 until it
	    // reaches 0.
	    if (CDataBase.PlayerDB.Pow_Add >= 1)
	    {
	        CDataBase.PlayerDB.Pow_Add--;
	    }

	    if (CDataBase.PlayerDB.Def_Add >= 1)
	    {
	        CDataBase.PlayerDB.Def_Add--;
	    }

	    cSub.Display_PcStatus();
		
    }

    /// <summary>
    /// Sets every occupied slot except the repair item's own slot (wPos-2) back to its ItemDB
    /// maximum durability Tai, including the equipment slots 5 and 6. It returns 1 if at least one
    /// slot was below its maximum before the reset, and 0 otherwise, which tells the caller whether
    /// to spend the repair item.
    /// </summary>
    public int ItemTaikyu_Kaifuku(int wPos)
    {
    	int i,iNo,k;
    	int iFg = 0; // 変更する場合は1

	    // 戦闘道具を元に戻す
	    for (i=0; i<CDataBase.InvenDB.ItemNo.Length; i++)
	    {
	        if ((wPos-2) != i)
	        {
	            iNo = CDataBase.InvenDB.ItemNo[i];

	            if (iNo >= 1)
	            {
	                k = Array.IndexOf(CDataBase.ItemDB.No,iNo);
	                if (CDataBase.InvenDB.UseCnt[i] < CDataBase.ItemDB.Tai[k])
	                {
	                    iFg = 1;
	                }
	                CDataBase.InvenDB.UseCnt[i] = CDataBase.ItemDB.Tai[k];  // 使い切るまで
	            }
	        }
	    }

	    return iFg;
    }

    /// <summary>
    /// Takes the same 2-based wPos as ItemUseProc. Durability stops at 0 and the item stays in its
    /// slot; the use branches refuse an item once its UseCnt is 0 or less.
    /// </summary>
    public void ItemTaikyu_sub(int wPos)
    {
    	// アイテム耐久を－１する
    	wPos = wPos - 2;

	    if (CDataBase.InvenDB.ItemNo[wPos] >= 1)
	    {
	        CDataBase.InvenDB.UseCnt[wPos]--;
	        if (CDataBase.InvenDB.UseCnt[wPos] <= 0)
	        {
	            CDataBase.InvenDB.UseCnt[wPos] = 0;
	        }
	    }
    }

    /// <summary>
    /// Puts the current monster's drop DrN into the armour slot 5 (type 2) or the shield slot 6
    /// (type 3) with full durability, replacing what was there. Other types change nothing. DrN
    /// must exist in ItemDB.No, because a -1 index would make the array access throw.
    /// </summary>
    public void Get_DropItem_armor_shield()
    {
    	// 防具・鎧や防具・盾の場合、防具レベルと盾レベルに入れる
    	int pos = Array.IndexOf(CDataBase.ItemDB.No,CBattle.tBtl.DrN);

    	if (CDataBase.ItemDB.sw[pos] == 2)
    	{
    		CDataBase.InvenDB.ItemNo[5] =  CBattle.tBtl.DrN;
    		CDataBase.InvenDB.UseCnt[5] = CDataBase.ItemDB.Tai[pos];  // 使い切るまで
    	}
    	if (CDataBase.ItemDB.sw[pos] == 3)
    	{
    		CDataBase.InvenDB.ItemNo[6] =  CBattle.tBtl.DrN;
    		CDataBase.InvenDB.UseCnt[6] = CDataBase.ItemDB.Tai[pos];  // 使い切るまで
    	}
    }

    /// <summary>
    /// Only slots 0..4 are searched, so the equipment slots are never filled here. It returns the
    /// first index whose ItemNo is 0 or less, or -1 if all five are taken. For example, with ItemNo
    /// {3,0,5,0,0} it returns 1, and with optSW 1 it also writes the item there at full durability.
    /// </summary>
    public int Ins_invenDB_DropItem(int iNo,int optSW)
    {
    	// 所持品DBに追加（空きがあれば）
    	// iNo … アイテムＮｏ
    	// optSは　１＝ ゲットアイテムとして挿入 ０ = 空きチェックのみ

    	int j,k;
    	int sw = -1;

    	// 空きを探す
	    for (j = 0; j <= 4; j++)	// ５個まで所持可
	    {
	    	print("空き場所チェック InvenDB.ItemNo[" + j + "] " + (j+1)  + "回");

	        if (CDataBase.InvenDB.ItemNo[j] <= 0)
	        {
	        	sw = j;
	        	print("空き場所:InvenDB.ItemNo[" + j + "]");

	            if (optSW == 1)
	            {
		            k = Array.IndexOf(CDataBase.ItemDB.No,iNo);		// アイテムＤＢ配列番号
		            CDataBase.InvenDB.ItemNo[j] = iNo;
		            CDataBase.InvenDB.UseCnt[j] = CDataBase.ItemDB.Tai[k];  // 使い切るまで
		            print("挿入:InvenDB.ItemNo[" + j + "]　<< "  +  CDataBase.ItemDB.Nm[k]);
		        }

	            break;
	        }
	    }
	    return sw;
    }

    /// <summary>
    /// wPos here is a 0-based array index, unlike ItemUseProc. The slot is overwritten, and the new
    /// item starts at full durability.
    /// </summary>
    public void Ins_invenDB_to_Pos(int iNo,int wPos)
    {
    	int i;
    	 // 装備しているアイテムを同じ場所に入れ替える
	    i = Array.IndexOf(CDataBase.ItemDB.No,iNo);		// アイテムＤＢ配列番号
	    CDataBase.InvenDB.ItemNo[wPos] = iNo;
	    CDataBase.InvenDB.UseCnt[wPos] = CDataBase.ItemDB.Tai[i];  // 使い切るまで
    }

	/* ========== アイテム捨てる ========== */
    public void ItemDispose(int wPos)
    {
    	string Msg = "", Msg2;

        int iNo,n;

        iNo = CDataBase.InvenDB.ItemNo[wPos];
        n = Array.IndexOf(CDataBase.ItemDB.No,iNo); // アイテムＤＢ配列番号

        Msg = "  ----- 確認 -----\n\n" + CDataBase.ItemDB.Nm[n];

        Msg2 = "(" + CDataBase.InvenDB.UseCnt[wPos] + ") を捨てますか？\n\n";
        Msg2 += "※ この操作を実行すると元に戻せません...";

        Msg += Msg2;

        MsgTMP.text = Msg;
        HelpTMP.text = "［Ｚ］捨てる　［Ｘ］キャンセル";
        
    }

	/* ========== アイテム状態表示 ========== */
    public void ItemStatus_Disp(int wPos,int wOpt)
    {
        // The eight lines are name/durability, type, price, parameter, speed, elements, separator
        // and notes. Empty entries are left out when they are joined at the end.
        string[] Msg = { "", "", "", "", "", "", "", "" };

        string Msg2 = "",Msg3 = "",Msg4 = "",Msg5 = "";
	    int j,iNo = 0;

	    // Reset first so a stale 1 cannot make ItemStatus_Delete show a monster sprite that this
	    // call did not hide.
	    MonsDispSt = 0;

	    // モンスター画像が出ていたら消しておく
		if(MonsImage.GetComponent<SpriteRenderer>().enabled == true)
	    {
	        MonsImage_Frm.GetComponent<SpriteRenderer>().enabled = false;   // モンスター画像枠
        	MonsImage.GetComponent<SpriteRenderer>().enabled = false;       // モンスター画像
	        MonsDispSt = 1;
	    }

	    // 別ゲーム用
	    ItemStatus_Frm.GetComponent<SpriteRenderer>().enabled = true;
		ItemStatus.GetComponent<SpriteRenderer>().enabled = true;
		ItemStatus_Tx.GetComponent<TextMeshProUGUI>().enabled = true;
	    // The main message text is hidden while the panel is open, and ItemStatus_Delete enables
	    // it again.
	    MsgTMP.enabled = false;

	    // wOpt 0 reads a carried slot, and wOpt 1 reads the shop list tmp_Bukiya_Itm. With any
	    // other value iNo stays 0.
	    if (wOpt == 0) // 所持品詳細表示
	    {
	        iNo = CDataBase.InvenDB.ItemNo[wPos];
	        StitleTMP.text = "アイテム詳細";
	    }
	    if (wOpt == 1) // 商品詳細表示
	    {
	        iNo = CDataBase.tmp_Bukiya_Itm[wPos];
	        StitleTMP.text = "商品の詳細";
	    }

	    j = Array.IndexOf(CDataBase.ItemDB.No,iNo); // アイテム配列番号

	    // 種別
	    Msg3 = " 種別 ： ";

	    if (CDataBase.ItemDB.sw[j] == 1)
	    {
	        Msg4 = "武器";
	    }
	    if (CDataBase.ItemDB.sw[j] == 2)
	    {
	        Msg4 = "防具・鎧";
	    }
	    if (CDataBase.ItemDB.sw[j] == 3)
	    {
	        Msg4 = "防具・盾";
	    }
	    if (CDataBase.ItemDB.sw[j] == 7)
	    {
	        Msg4 = "耐久値を回復させる道具";
	    }
	    if (CDataBase.ItemDB.sw[j] == 11)
	    {
	        Msg4 = "攻撃アイテム";
	    }
	    if (CDataBase.ItemDB.sw[j] == 12)
	    {
	        Msg4 = "HP回復薬";
	    }
	    if (CDataBase.ItemDB.sw[j] == 13)
	    {
	        Msg4 = "打撃力UPの道具";
	    }
	    if (CDataBase.ItemDB.sw[j] == 14)
	    {
	        Msg4 = "防御力UPの道具";
	    }
	    if (CDataBase.ItemDB.sw[j] == 15)
	    {
	        Msg4 = "毒消し薬";
	    }
	    if (CDataBase.ItemDB.sw[j] == 16)
	    {
	        Msg4 = "昏睡の道具";
	    }
	    if (CDataBase.ItemDB.sw[j] == 21)
	    {
	        Msg4 = "攻撃の魔法書";
	    }
	    if (CDataBase.ItemDB.sw[j] == 22)
	    {
	        Msg4 = "HP回復の魔法書";
	    }
	    if (CDataBase.ItemDB.sw[j] == 23)
	    {
	        Msg4 = "打撃力UPの魔法書";
	    }
	    if (CDataBase.ItemDB.sw[j] == 24)
	    {
	        Msg4 = "防御力UPの魔法書";
	    }
	    if (CDataBase.ItemDB.sw[j] == 25)
	    {
	        Msg4 = "毒消しの魔法書";
	    }
	    if (CDataBase.ItemDB.sw[j] == 26)
	    {
	        Msg4 = "昏睡の魔法書";
	    }

		Msg3 = Msg3 + Msg4;

	    // クリティカル効果
	    Msg4 = "・クリティカル時に";

	    if (CDataBase.ItemDB.Cri[j] == 1)
	    {
	        Msg4 = Msg4 + "2倍のダメージを与える";
	    }
	    if (CDataBase.ItemDB.Cri[j] == 2)
	    {
	        Msg4 = Msg4 + "2.5倍のダメージを与える";
	    }
	    if (CDataBase.ItemDB.Cri[j] == 3)
	    {
	        Msg4 = Msg4 + "相手の防御力を無効化する";
	    }

	    if (CDataBase.ItemDB.Cri[j] == 0)
	    {
	        Msg4 = "";
	    }
	    Msg5 = "";

	    // 追加効果
	    if (CDataBase.ItemDB.Add[j] == 1)
	    {
	        Msg5 = "・敵の昏睡攻撃を無効化する";
	    }

	    if (CDataBase.ItemDB.Add[j] == 2)
	    {
	        Msg5 = "・敵の毒攻撃を無効化する";
	    }

	    if (CDataBase.ItemDB.Add[j] == 3)
	    {
	        Msg5 = "・武器屋で売っている";
	    }

	    Msg[3] = "";

	    // A parameter line appears only for weapons, armour, shields, heals, buffs and sleep
	    // items; other types leave Msg[3] empty, so the line is dropped.
	    if (CDataBase.ItemDB.sw[j] == 1)
	    {
	        Msg[3] = " 打撃 ： ";
	    }
	    if (CDataBase.ItemDB.sw[j] == 2)
	    {
	        Msg[3] = " 防御 ： ";
	    }
	    if (CDataBase.ItemDB.sw[j] == 3)
	    {
	        Msg[3] = " 防御 ： ";
	    }
	    if (CDataBase.ItemDB.sw[j] == 12)
	    {
	        Msg[3] = "回復力： ";
	    }
	    if (CDataBase.ItemDB.sw[j] == 13)
	    {
	        Msg[3] = "継続Ｒ： ";
	    }
	    if (CDataBase.ItemDB.sw[j] == 14)
	    {
	        Msg[3] = "継続Ｒ： ";
	    }
	    if (CDataBase.ItemDB.sw[j] == 16)
	    {
	        Msg[3] = "継続Ｒ： ";
	    }
	    if (CDataBase.ItemDB.sw[j] == 22)
	    {
	        Msg[3] = "回復力： ";
	    }
	    if (CDataBase.ItemDB.sw[j] == 23)
	    {
	        Msg[3] = "継続Ｒ： ";
	    }
	    if (CDataBase.ItemDB.sw[j] == 24)
	    {
	        Msg[3] = "継続Ｒ： ";
	    }
	    if (CDataBase.ItemDB.sw[j] == 26)
	    {
	        Msg[3] = "継続Ｒ： ";
	    }

	    Msg[0] = CDataBase.ItemDB.Nm[j];

	    if (wOpt == 0) // 所持品詳細表示
	    {
	        // Carried items show current/max durability, while shop items show max/max because
	        // they are unused.
	        Msg[0] = Msg[0] + " ( " + CDataBase.InvenDB.UseCnt[wPos];
	    }

	    if (wOpt == 1) // 商品詳細表示
	    {
	        Msg[0] = Msg[0] + " ( " + CDataBase.ItemDB.Tai[j];
	    }

	    Msg[0] = Msg[0] + "/" + CDataBase.ItemDB.Tai[j] + " ) ";

	    Msg[1] = Msg3;

	    Msg[2] = " 価格 ： " + CDataBase.ItemDB.Gol[j] + " G";

	    if (Msg[3] != "")
	    {
	        Msg[3] = Msg[3] + CDataBase.ItemDB.Prm[j];

	        int[] pMinmax = CCommon.fParam_min_max(CDataBase.ItemDB.Prm[j]);
	        int pMin = pMinmax[0];
	        int pMax = pMinmax[1];
	        // The range is appended only when at least one bound is 1 or more; otherwise just the
	        // raw Prm string appears.
	        if (pMin >= 1 || pMax >= 1)
	        {
	            Msg[3] = Msg[3] + " ( " + pMin + "～" + pMax + " )";
	        }
	    }

	    Msg[4] =  " 速度 ： " + CDataBase.ItemDB.SPD[j];
	    Msg[5] =  " 属性 ： 炎" + CDataBase.ItemDB.Zk1[j];
	    Msg[5] = Msg[5] + "  風" + CDataBase.ItemDB.Zk2[j];
	    Msg[5] = Msg[5] + "  水" + CDataBase.ItemDB.Zk3[j];
	    Msg[5] = Msg[5] + "  土" + CDataBase.ItemDB.Zk4[j];

	    Msg[6] = "\n　　　　　　-------------- 備考 --------------\n";

	    Msg[7] = "";
	    // The critical and extra-effect notes are combined on separate lines. When both are absent
	    // the notes say none.
	    if ( Msg4 != "" )
	    {
	        Msg[7] = Msg4;
	    }

	    if ( Msg5 != "" )
	    {
	        if (Msg[7] == "")
	        {
	            Msg[7] = Msg5;
	        }
	        else
	        {
	            Msg[7] = Msg[7] + "\n" + Msg5;
	        }
	    }

	    if (Msg[7] == "")
	    {
	        Msg[7] = "・特になし";
	    }

	    // j is reused as the loop index now that the item lookup is finished.
	    for (j=0; j<Msg.Length; j++)
	    {
	        if ( Msg[j] != "" )
	        {
	            Msg2 = Msg2 + Msg[j] + "\n";
	        }
	    }
	    ItemStatus_Tx.GetComponent<TextMeshProUGUI>().text = Msg2;
    }

    /* ========== アイテム状態非表示 ========== */
    public void ItemStatus_Delete()
    {     
        // 先にMsgTxの描画を戻しておく
        if ( MonsDispSt >= 1 )
        {
            MonsImage_Frm.GetComponent<SpriteRenderer>().enabled = true;   // モンスター画像枠
        	MonsImage.GetComponent<SpriteRenderer>().enabled = true;       // モンスター画像

        	MonsDispSt = 0;
        }

        // 別ゲーム用
	    ItemStatus_Frm.GetComponent<SpriteRenderer>().enabled = false;
		ItemStatus.GetComponent<SpriteRenderer>().enabled = false;
		ItemStatus_Tx.GetComponent<TextMeshProUGUI>().enabled = false;
	    // Re-enables the same TextMeshProUGUI component that ItemStatus_Disp turned off through
	    // MsgTMP.
	    MsgTx.GetComponent<TextMeshProUGUI>().enabled = true;
    }

    public void Set_DropNo()
    {
    	// ドロップ済み
    	int pos = Array.IndexOf(CDataBase.DropDB.dMNo,CBattle.tBtl.No);

        if (CBattle.tBtl.DrN == CBattle.tBtl.Dr1)
        {
            CDataBase.DropDB.dDr1[pos] = CBattle.tBtl.DrN;
        }

        if (CBattle.tBtl.DrN == CBattle.tBtl.Dr2)
        {
            CDataBase.DropDB.dDr2[pos] = CBattle.tBtl.DrN;
        }

        if (CBattle.tBtl.DrN == CBattle.tBtl.Dr3)
        {
            CDataBase.DropDB.dDr3[pos] = CBattle.tBtl.DrN;
        }

        if (CBattle.tBtl.DrN == CBattle.tBtl.Dr4)
        {
            CDataBase.DropDB.dDr4[pos] = CBattle.tBtl.DrN;
        }

        if (CBattle.tBtl.DrN == CBattle.tBtl.Dr5)
        {
            CDataBase.DropDB.dDr5[pos] = CBattle.tBtl.DrN;
        }
    }
}
