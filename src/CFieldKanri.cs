/*
 * Runs the field screen of a step-based dungeon crawl. Set_Objects_CFieldKanri must run first: it
 * caches the scene objects, background sprites, text components, sibling components and four intro
 * messages that every other method uses. Display_Field(area) draws an area and pre-rolls an
 * encounter value for each step into the static CDataBase.FieldDB.Iv. Display_NowPosText builds
 * the step-counter text and applies per-step poison and buff countdowns. Display_monsterImage
 * shows a monster and sets CDataBase.tmp_Battle_SW, and Get_IikanjinoEda hands out a branch when
 * the inventory is empty.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CFieldKanri : MonoBehaviour
{
    GameObject MonsImgFrm;
    GameObject MonsImgOBJ;
    GameObject BackOBJ;
    GameObject MsgTx;
    GameObject HelpTx;
    GameObject STitTx;

    TextMeshProUGUI MsgTMP;
    TextMeshProUGUI HelpTMP;
    TextMeshProUGUI STitTMP;

    /// <summary>
    /// Holds one background per area, indexed by area number minus one, so back02 belongs to area 1
    /// and back05 to area 4.
    /// </summary>
    Sprite[] BackSpr = new Sprite[4];

    /// <summary>
    /// Holds one intro text per area, indexed by area number minus one, and is filled in by
    /// Set_Objects_CFieldKanri.
    /// </summary>
    string[] DefMsg = new string[] {"" , "" , "" , ""};

    CSoundKanri cSound;
    CSub cSub;
    CBattle cBattle;

    /// <summary>
    /// GameObject.Find returns null for a missing object, so a renamed scene object makes the
    /// GetComponent calls below throw.
    /// </summary>
    public void Set_Objects_CFieldKanri()
    {
        MonsImgFrm = GameObject.Find("MonsImage_Frm");
        MonsImgOBJ = GameObject.Find("MonsImage");
        BackOBJ = GameObject.Find("BackImage");
        BackSpr[0] = Resources.Load<Sprite>("Image/background/back02");
        BackSpr[1] = Resources.Load<Sprite>("Image/background/back03");
        BackSpr[2] = Resources.Load<Sprite>("Image/background/back04");
        BackSpr[3] = Resources.Load<Sprite>("Image/background/back05");

        MsgTx = GameObject.Find("MsgTx");
        HelpTx = GameObject.Find("HelpTx");
        STitTx = GameObject.Find("STitleTx");

        MsgTMP = MsgTx.GetComponent<TextMeshProUGUI>();
        HelpTMP = HelpTx.GetComponent<TextMeshProUGUI>();
        STitTMP = STitTx.GetComponent<TextMeshProUGUI>();

        cSub = GetComponent<CSub>();
        cBattle = GetComponent<CBattle>();
        // CSub and CBattle must sit on this same GameObject, while the sound component is looked
        // up on a separate object.
        cSound = GameObject.Find("Script_Sound").GetComponent<CSoundKanri>();

        DefMsg[0] = "魔窟まではこの森を進まないといけない。\n";
        DefMsg[0] = DefMsg[0] + "最近は魔物が現れるようになった。\n";
        DefMsg[0] = DefMsg[0] + "以前は静かな森だったのに...";
        DefMsg[1] = "魔窟までたどり着いたが\nここからが本番だ。\n";
        DefMsg[1] = DefMsg[1] + "気を引き締めて行こう...";
        DefMsg[2] = "魔王の邪気を感じる。\n";
        DefMsg[2] = DefMsg[2] + "魔王封印を阻む魔物も徐々に強くなってきた...";
        DefMsg[3] = "魔王はすぐそこだ！\n";
        DefMsg[3] = DefMsg[3] + "あと少し...再び封印してやる！";
    }

    /// <summary>
    /// optSW is the area number. Only 1 to 4 fit the four-entry arrays, while FieldDB.Nm is indexed
    /// by optSW without subtracting one.
    /// </summary>
    public void Display_Field(int optSW)
    {
        BackOBJ.GetComponent<SpriteRenderer>().sprite = BackSpr[optSW - 1];

        // Hides any monster still shown from the previous area.
        MonsImgOBJ.GetComponent<SpriteRenderer>().enabled = false;
        MonsImgFrm.GetComponent<SpriteRenderer>().enabled = false;

        STitTMP.text = CDataBase.FieldDB.Nm[optSW];
        MsgTMP.text = DefMsg[optSW - 1];


        // エンカウント値を 作る

        int EnMn = 0;
        // The range is not reset per step, so a step with no matching EncounterDB row reuses the
        // last range found, starting at 0 to 0.
        int EnMx = 0;
        
        CDataBase.FieldDB.Lv = optSW;
        CDataBase.FieldDB.Ct = 0;   // 歩数0 初期位置 に戻す

        // The starting position never holds an encounter.
        CDataBase.FieldDB.Iv[0] = 0;

        if(optSW <= 3)
        {
            for (int i = 1; i <= CDataBase.FieldDB.Iv.Length - 1; i++)
            {
                CDataBase.FieldDB.Iv[i] = 0;
                // When the CreRan(0, 2) roll is below 1, this step keeps the value 0.
                if (CCommon.CreRan(0, 2) >= 1)
                {
                    // For this area, each row whose Ct is at or below step i overwrites the range,
                    // and the first row with a higher Ct stops the scan, so rows must be sorted by
                    // Ct. With rows at Ct 1 and Ct 10, step 5 uses the first row and step 12 uses
                    // the second.
                    for (int j = 0; j <= CDataBase.EncounterDB.Lv.Length - 1; j++)
                    {
                        if (CDataBase.FieldDB.Lv == CDataBase.EncounterDB.Lv[j])
                        {
                            if (i >= CDataBase.EncounterDB.Ct[j])
                            {
                                EnMn = CDataBase.EncounterDB.MonMn[j];
                                EnMx = CDataBase.EncounterDB.MonMx[j];
                            }
                            if (i < CDataBase.EncounterDB.Ct[j]) break;
                        }
                    }
                    CDataBase.FieldDB.Iv[i] = CCommon.CreRan(EnMn, EnMx);
                }
            }
            // Iv[30] is rolled from whatever range the loop left last.
            CDataBase.FieldDB.Iv[30] = CCommon.CreRan(EnMn, EnMx);         // 最後のエンカウント値は必ず戦闘
        }
        // Area 4 sets only step 1, to 30, and leaves the other entries untouched.
        if(optSW >= 4)
        {
            CDataBase.FieldDB.Iv[1] = 30;
        }
        // Areas 1 and 2 play BGM track 5, and areas 3 and above play track 3.
        if(optSW  <=2 ) { cSound.BGMPlay(null, 5); }
        if(optSW >= 3) { cSound.BGMPlay(null, 3); }
    }

    // フィールドで 現在地 と 歩いた歩数 指示メント を作成 return する 

    public string Display_NowPosText(int optSW)
    {
        // For example, Ct 7 with a 31-entry Iv gives "(7 / 30)".
        string strShw = "(" + CDataBase.FieldDB.Ct.ToString() + " / " + (CDataBase.FieldDB.Iv.Length -1).ToString() + ")";

        if(optSW == 1) 
        { 
            strShw = "前に進んだ " + strShw;
            // Area 4 replaces the whole text, which drops the counter.
            if(CDataBase.FieldDB.Lv >= 4)
            {
                strShw = "魔水晶宮に入った...";
            }

            // Each step forward removes 1 HP and 1 poison count. Death_PlayerProc is called when
            // NHP reaches 0, and its message is returned, since the caller writes the result over
            // it. The status display is refreshed afterwards.
            if (CDataBase.PlayerDB.PoisonSW >= 1)
            {
                CDataBase.PlayerDB.NHP--;
                CDataBase.PlayerDB.PoisonSW--;
                strShw = strShw + "\n毒に蝕まれ 1のダメージ！ ";
                if (CDataBase.PlayerDB.NHP <= 0) { cBattle.Death_PlayerProc(strShw); strShw = MsgTMP.text; };
                cSub.Display_PcStatus();
            }

            // 攻撃上昇　防御上昇が有効に...
            if (CDataBase.PlayerDB.Pow_Add >= 1) { CDataBase.PlayerDB.Pow_Add--; }
            // Both boosts count down by one per step until they reach 0.
            if (CDataBase.PlayerDB.Def_Add >= 1) { CDataBase.PlayerDB.Def_Add--; }

        }
        else if(optSW == 2) 
        {
            // Any optSW other than 1 or 2 returns the bare counter.
            if (CDataBase.FieldDB.Lv == 1) { strShw = "魔窟への道にいる " + strShw; }
            if (CDataBase.FieldDB.Lv == 2) { strShw = "魔窟の浅層にいる " + strShw; }
            if (CDataBase.FieldDB.Lv == 3) { strShw = "魔窟の深層にいる " + strShw; }
            if(CDataBase.FieldDB.Lv == 4) { strShw = "魔水晶宮にいる" + strShw; }
        }

        return strShw;
    }

    // モンスター画像 を表示

    public void Display_monsterImage(int optSW)
    {
        Sprite MonsSpr = null;

        string MyMonsNo = "";
        string strShw = "";
        string strNmText = "";
        Int32 vnNo = 0;

        // Pads the number to two digits for the file name, so 7 becomes "07" and 12 stays "12".
        if (optSW <= 9) { MyMonsNo = "0" + optSW.ToString(); }
        if (optSW >= 10) { MyMonsNo = optSW.ToString(); }

        if(CDataBase.DebugSW) { print("MonsNo:" + optSW.ToString()); }

        // モンスター名 を探す

        vnNo = Array.IndexOf(CDataBase.MonsDB.No, optSW);
        // IndexOf returns -1 when the number is absent, which makes Nm[-1] throw.
        strNmText = CDataBase.MonsDB.Nm[vnNo]; 

        // The new lines are appended, so the intro text stays above the appearance line.
        strShw = MsgTMP.text + "\n\n";

        MonsSpr = Resources.Load<Sprite>("Image/monster/monster_" + MyMonsNo);
        MonsImgOBJ.GetComponent<SpriteRenderer>().sprite = MonsSpr;

        MonsImgOBJ.GetComponent<SpriteRenderer>().enabled = true;
        MonsImgFrm.GetComponent<SpriteRenderer>().enabled = true;

        MsgTMP.text = strShw + strNmText + " が現れた！";

        CDataBase.tmp_Battle_SW = 1;
    }

    // 何も持っていなければ 枝 を持たせる

    public string Get_IikanjinoEda()    // 拙い枝
    {
        Int32 i;
        string strMsg = "";

        Int32 MotiCt = 0;
        // Counts slots 0 through Length-3, so the last two slots are ignored. Any item number of 1
        // or more counts as held.
        for (i = 0; i <= CDataBase.InvenDB.ItemNo.Length - 3; i++)
        {
            if (CDataBase.InvenDB.ItemNo[i] >= 1) { MotiCt++; };
        }

        if(MotiCt <= 0)
        {
            // Puts item 999 with 5 uses into slot 0. The caller gets this message to append, or an
            // empty string when something is already held.
            CDataBase.InvenDB.ItemNo[0] = 999;
            CDataBase.InvenDB.UseCnt[0] = 5;

            strMsg = "\n\nさすがに丸腰で進むのは危険だろう...\n";
            strMsg = strMsg + "そこらにあった 枝 を手に取った。";
        }
        return strMsg;
    }

}
