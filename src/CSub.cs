/*
 * Turns the static game state in CDataBase into text on fixed TextMeshPro objects: five status
 * lines, nine command rows, and a help string picked from the scene code and the cursor row.
 * Set_Objects_CSubScript must run before any Display call, because it finds the objects by name
 * and caches the text components that every later call writes to. Display_CommandList fills the
 * rows for one scene code (optSW) and stores a per-row kind in ComSW. Chk_ComTx then reports that
 * kind for the chosen row, so its answer always follows the last list actually drawn.
 * Chk_PlayerGold adds a signed amount from tmp_Data_int[0] to the gold and tests the result.
 */
using System;
using TMPro;
using UnityEngine;

/// <summary>
/// Draws the player's status, the nine command rows (row 0 at the top, matching CMain.SelPos) and
/// the key help line of each scene.
/// </summary>
public class CSub : MonoBehaviour
{
    // ステータス表示用
    GameObject[] PCStaTx = new GameObject[5];
    TextMeshProUGUI[] PCStaTMP = new TextMeshProUGUI[5];

    // コマンド欄
    GameObject[] ComTx = new GameObject[9];
    TextMeshProUGUI[] ComTMP = new TextMeshProUGUI[9];

    /// <summary>
    /// What each row holds as last drawn: 2 the return-to-village command, 1 a field the player
    /// may go to, 0 anything else. Read by Chk_ComTx.
    /// </summary>
    int[] ComSW = new int[9];

    /// <summary>
    /// Index i maps to the name with number i+1, so "PCSta1_Tx"…"PCSta5_Tx" and "Com1_Tx"…"Com9_Tx"
    /// fill slots 0 to 4 and 0 to 8.
    /// </summary>
    public void Set_Objects_CSubScript()
    {
        for (int i = 0; i < PCStaTx.Length; i++)
        {
            PCStaTx[i] = GameObject.Find("PCSta" + (i + 1).ToString() + "_Tx");
            PCStaTMP[i] = PCStaTx[i].GetComponent<TextMeshProUGUI>();
        }
        for (int i = 0; i < ComTx.Length; i++)
        {
            ComTx[i] = GameObject.Find("Com" + (i + 1).ToString() + "_Tx");
            ComTMP[i] = ComTx[i].GetComponent<TextMeshProUGUI>();
        }
    }

    // プレイヤーのステータス表示
    public void Display_PcStatus()
    {
        string[] wTx = new string[5];

        wTx[0] = "Lv " + CDataBase.PlayerDB.Lvl.ToString();
        if (CDataBase.PlayerDB.PoisonSW >= 1) { wTx[0] += "　毒"; }
        if (CDataBase.PlayerDB.SleepSW >= 1) { wTx[0] += "　睡眠"; }
        wTx[1] = "HP " + CDataBase.PlayerDB.NHP.ToString() + " / " + CDataBase.PlayerDB.MHP.ToString();
        wTx[2] = "Pow " + CDataBase.PlayerDB.Pow.ToString() + " (+" + CDataBase.PlayerDB.Pow_Add.ToString() + ")"
            + "  Def " + CDataBase.PlayerDB.Def.ToString() + " (+" + CDataBase.PlayerDB.Def_Add.ToString() + ")";
        wTx[3] = "Exp " + CDataBase.PlayerDB.Exp.ToString() + " / " + CDataBase.PlayerDB.Nxt.ToString();
        wTx[4] = "Gold " + CDataBase.PlayerDB.Gld.ToString() + " G";

        // When GameOverSW is set, every line is wrapped in TMP rich-text colour tags before it is
        // written.
        for (int i = 0; i < wTx.Length; i++)
        {
            // 倒れた後はゲームオーバー色(赤)で表示する
            if (CDataBase.PlayerDB.GameOverSW >= 1) { wTx[i] = "<color=red>" + wTx[i] + "</color>"; }
            PCStaTMP[i].text = wTx[i];
        }
    }

    // 場面ごとのコマンド欄表示
    public void Display_CommandList(int optSW)
    {
        string[] wTx = new string[9];
        // Starts all zero, so any row a branch does not flag reports 0 to Chk_ComTx.
        int[] wSW = new int[9];

        // 行2～8は所持品0～6
        for (int i = 2; i < wTx.Length; i++) { wTx[i] = Get_ItemText(i - 2); }

        if (optSW == 1 || optSW == 13)
        {
            wTx[0] = "前に進む";
            wTx[1] = "移動する";
            // At field level 1, row 1 becomes the return-to-village command and is flagged 2.
            if (CDataBase.PlayerDB.FLv == 1) { wTx[1] = "村へ戻る"; wSW[1] = 2; }
        }
        else if (optSW == 11 || optSW == 12 || optSW == 84)
        {
            wTx[0] = "モンスター情報";
            wTx[1] = "逃げる";
        }
        else if (optSW == 21)
        {
            wTx[0] = "村を出る";
            wTx[1] = "教会へ戻る";
        }
        else if (optSW == 22)
        {
            // Replaces the whole array, so no item rows are shown and every flag stays 0.
            wTx = new string[] { "村を出る", "持ち物を使う", "治療院", "鍛冶屋", "武器屋", "ＢＧＭ音量", "ＳＥ音量", "ロード", "セーブ" };
        }
        else if (optSW >= 23 && optSW <= 26)
        {
            string[] wCom = { "治療する", "全て修理する", "購入する", "売却する" };
            wTx[0] = "戻る";
            // optSW 23 to 26 select wCom[0] to wCom[3].
            wTx[1] = wCom[optSW - 23];
            if (optSW == 26)
            {
                // 武器屋の品揃え
                for (int i = 2; i < wTx.Length; i++)
                {
                    // Each of the seven stock slots holds an item number, and 0 or less shows
                    // dashes. The item's position in ItemDB.No is also the index into Nm and Gol.
                    int iNo = CDataBase.tmp_Bukiya_Itm[i - 2];
                    wTx[i] = "－－－";
                    if (iNo >= 1)
                    {
                        int k = Array.IndexOf(CDataBase.ItemDB.No, iNo);
                        wTx[i] = CDataBase.ItemDB.Nm[k] + "  " + CDataBase.ItemDB.Gol[k].ToString() + " G";
                    }
                }
            }
        }
        else if (optSW == 51)
        {
            wTx[0] = "前に進む";
            wTx[1] = "キャンセル";
            wTx[2] = "村へ戻る";
            wSW[2] = 2;
            // 行3～6はフィールド1～4、到達済みの場所だけ選べる
            for (int i = 3; i <= 6; i++)
            {
                wTx[i] = "？？？（未到達）";
                // Field i-2 is selectable once FLv reaches it. For example, with FLv 2, rows 3 and
                // 4 show FieldDB.Nm[1] and Nm[2] with flag 1, while rows 5 and 6 stay unreached
                // with flag 0.
                if (CDataBase.PlayerDB.FLv >= i - 2) { wTx[i] = CDataBase.FieldDB.Nm[i - 2]; wSW[i] = 1; }
            }
            wTx[7] = "";
            wTx[8] = "";
        }
        else
        {
            // タイトルや確認画面などは前の表示のまま
            return;
        }

        // Text and flag are written together, so Chk_ComTx matches the screen. Scene codes that
        // returned early leave both the text and the flags unchanged.
        for (int i = 0; i < ComTMP.Length; i++)
        {
            ComTMP[i].text = wTx[i];
            ComSW[i] = wSW[i];
        }
    }

    // 所持品1行分の表示(空きは－－－)
    string Get_ItemText(int wPos)
    {
        // A slot number of 0 or less means empty. Otherwise the row shows the item name and its
        // remaining use count, such as "name (3)".
        int iNo = CDataBase.InvenDB.ItemNo[wPos];
        if (iNo <= 0) { return "－－－"; }
        int k = Array.IndexOf(CDataBase.ItemDB.No, iNo);
        return CDataBase.ItemDB.Nm[k] + " (" + CDataBase.InvenDB.UseCnt[wPos].ToString() + ")";
    }

    // 最後に表示したコマンド欄の判定 2:村へ戻る 1:移動可能な場所 0:その他
    public int Chk_ComTx(int SelPos)
    {
        // SelPos must be a row from 0 to 8.
        return ComSW[SelPos];
    }

    // 場面と選択行に合わせた操作説明
    public string Get_HelpText(int optSW, int SelPos)
    {
        // This is the default. The checks below run in order and the last match wins, so the
        // scene-only checks after the item-row block override it whatever the row is. For example,
        // with optSW 22 and SelPos 5 the item block does not match, and the volume text is set
        // further down.
        string wHelp = "［Ｚ］決定　［Ｘ］キャンセル";

        // 所持品の行：［←］詳細、［→］捨てる
        if (SelPos >= 2)
        {
            if (optSW == 1 || optSW == 11 || optSW == 12 || optSW == 21) { wHelp = "［Ｚ］使う　［←］詳細　［→］捨てる　［Ｘ］キャンセル"; }
            if (optSW == 23) { wHelp = "［←］詳細　［→］捨てる　［Ｘ］戻る"; }
            if (optSW == 24) { wHelp = "［Ｚ］修理　［←］詳細　［Ｘ］戻る"; }
            if (optSW == 25) { wHelp = "［Ｚ］売却　［←］詳細　［Ｘ］戻る"; }
            if (optSW == 26) { wHelp = "［Ｚ］購入　［←］詳細　［Ｘ］戻る"; }
        }
        else if (optSW >= 23 && optSW <= 26)
        {
            wHelp = "［Ｚ］決定　［Ｘ］戻る";
        }
        if (optSW == 22 && (SelPos == 5 || SelPos == 6)) { wHelp = "［←］［→］音量変更　［Ｚ］保存　［Ｘ］キャンセル"; }
        if (optSW == 81) { wHelp = "［Ｚ］ロード　［Ｘ］キャンセル"; }
        if (optSW == 82) { wHelp = "［Ｚ］セーブ　［Ｘ］キャンセル"; }
        if (optSW == 851) { wHelp = "［Ｚ］データロード　［Ｘ］タイトル画面へ"; }
        if (optSW == 852) { wHelp = "［Ｚ］or［Ｘ］タイトル画面へ"; }
        if (optSW == 31 || optSW == 35) { wHelp = "［Ｚ］or［Ｘ］閉じる"; }
        if (optSW == 91) { wHelp = "［Ｚ］村へ戻る　［Ｘ］キャンセル"; }
        if (optSW == 92) { wHelp = "［Ｚ］捨てる　［Ｘ］キャンセル"; }
        if (optSW == 94 || optSW == 95) { wHelp = "［Ｚ］拾う　［Ｘ］そのままにする"; }
        if (optSW == 96) { wHelp = "［↑］［↓］捨てる道具を選ぶ　［Ｚ］入れ替える　［Ｘ］そのままにする"; }
        if (optSW == 97 || optSW == 98) { wHelp = "［Ｚ］確認"; }
        // Comes last, so these scene codes always get this text.
        if ((optSW >= 13 && optSW <= 15) || optSW == 84 || (optSW >= 101 && optSW <= 110)) { wHelp = "［Ｚ］次へ"; }

        return wHelp;
    }

    // 所持金が足りるか(tmp_Data_int[0]は符号付きの金額) 1:足りる 0:足りない
    public int Chk_PlayerGold()
    {
        // tmp_Data_int[0] is signed. For example, Gld 100 with a price passed as -120 gives -20,
        // which returns 0.
        if (CDataBase.PlayerDB.Gld + CDataBase.tmp_Data_int[0] >= 0) { return 1; }
        return 0;
    }
}
