/*
 * Runs the arithmetic and message text of a turn-based battle against one monster.
 * Get_MonsterData_to_tBtl copies a monster's row from CDataBase.MonsDB into the static tBtl
 * fields. MonsterAct and the PlayerAct methods then compute damage or status effects, write the
 * results straight into tBtl.NHP or CDataBase.PlayerDB, and return Japanese text for the caller to
 * show. Get_PlayerDef is the shared lookup for the player's physical defence, element resistance
 * and status immunity. Set_Objects_CBattle must run before any method that uses the cached text,
 * item or sound components.
 */
using UnityEngine;
using TMPro;				//TextMeshPro用
using UnityEngine.UI;		//UI用



/// <summary>
/// Set_Objects_CBattle fetches CSub and CItemKanri with GetComponent on itself, so both must sit on
/// the same GameObject as this component. Apart from those cached references, every method reads
/// and writes the static CDataBase tables and tBtl.
/// </summary>
public class CBattle : MonoBehaviour
{
    //戦闘状態
    public struct tBtl
    {
        //自作プログラム用データ
        public static int No;               //モンスターＮｏ
        /// <summary>
        /// tBtl is never instantiated and all its members are static, so it holds a single current
        /// opponent shared by every CBattle, which Get_MonsterData_to_tBtl overwrites wholesale.
        /// </summary>
        public static string Nm = "";       //名称
        public static int MHP;              //ＭＨＰ
        public static int NHP;              //残ＨＰ
        /// <summary>
        /// Pow is kept as a string and converted by CCommon.fParam on each monster attack, so the
        /// monster's hit strength can vary per turn. Display_MonsterData shows its range through
        /// fParam_min_max.
        /// </summary>
        public static string Pow = "";      //攻撃力
        public static int Def;              //防御力
        public static int SPD;              //素早さ

        /// <summary>
        /// Za1–Za4 are the damage of the element attacks chosen by action codes 2–5, in the same
        /// order as zkTx. Zd1–Zd4 are subtracted from the player's element damage in that same
        /// order.
        /// </summary>
        public static int Za1;              //属性攻撃１
        public static int Za2;              //属性攻撃２
        public static int Za3;              //属性攻撃３
        public static int Za4;              //属性攻撃４
        public static int Zd1;              //属性防御１
        public static int Zd2;              //属性防御２
        public static int Zd3;              //属性防御３
        public static int Zd4;              //属性防御４
        public static int Zd5;              //特殊攻撃無効（猛毒：防具でＯＫ）
        public static int Zd6;              //特殊攻撃無効（誘眠：防具でＯＫ）
        /// <summary>
        /// Ac1–Ac3 hold action codes that MonsterAct handles as: 1 plain attack, 2–5 element
        /// attack, 6 poison, 7 sleep.
        /// </summary>
        public static int Ac1;              //行動制御１
        public static int Ac2;              //行動制御２
        public static int Ac3;              //行動制御３
        public static int Exp;              //経験値
        public static int Gol;              //お金

        /// <summary>
        /// Get_MonsterData_to_tBtl copies one of Dr1–Dr5 into DrN according to its drop roll, or
        /// leaves DrN at 0.
        /// </summary>
        public static int Dr1;              //アイテムドロップ発生率１
        public static int Dr2;              //アイテムドロップ発生率２
        public static int Dr3;              //アイテムドロップ発生率３
        public static int Dr4;              //アイテムドロップ発生率４
        public static int Dr5;              //アイテムドロップ発生率５
        public static int DrN;              //ドロップ名

        /// <summary>
        /// Kns counts the monster's remaining sleep turns. MonsterAct lowers it by one per call and
        /// skips the monster's action whenever it is at least 1 on entry.
        /// </summary>
        public static int Kns;              //眠っているかどうかの判定値

        /// <summary>
        /// Get_PlayerSPD stores its speed total here.
        /// </summary>
        public static int PC_SPD;           //Player側の素早さ

        /// <summary>
        /// MonsterAct indexes this array with aSW - 2, so action code 2 shows 炎 and code 5 shows 土;
        /// the order must stay aligned with Za1–Za4.
        /// </summary>
        public static string[] zkTx = new string[] { "炎", "風", "氷", "土" };
    }

    //GameObject
    private GameObject MsgTx;
    private GameObject HelpTx;
    private GameObject STitTx;

    //TextMeshPro
    private TextMeshProUGUI MsgTMP;
    private TextMeshProUGUI HelpTMP;
    private TextMeshProUGUI STitTMP;

    //Componentをキャッシュ
    private CItemKanri cItem;
    private CSoundKanri cSound;
    private CSub cSub;


    //----------------------------------------------
    //  GameObjectの取得
    //----------------------------------------------
    public void Set_Objects_CBattle()
    {
        //GameObjectを探して取得
        STitTx = GameObject.Find("STitleTx");
        // GameObject.Find only returns active objects, so these three text objects must be active
        // under these exact names when this runs, or the GetComponent calls below fail.
        MsgTx = GameObject.Find("MsgTx");
        HelpTx = GameObject.Find("HelpTx");


        //TextMeshPro取得

        STitTMP = STitTx.GetComponent<TextMeshProUGUI>();
        MsgTMP = MsgTx.GetComponent<TextMeshProUGUI>();
        HelpTMP = HelpTx.GetComponent<TextMeshProUGUI>();

        //今回のスクリプトを動かすのに必要な参照をキャッシュに入れとく
        cSub = GetComponent<CSub>();
        cItem = GetComponent<CItemKanri>();
        // The sound component is looked up on a separate object named Script_Sound, not on this
        // GameObject.
        cSound = GameObject.Find("Script_Sound").GetComponent<CSoundKanri>();
    }



    //----------------------------------------------
    //   モンスターの行動
    //----------------------------------------------
    public string MonsterAct()
    {
        // Returns the message for one monster turn: it picks an action from the roll, handles the
        // monster's own sleep, applies damage or a status effect to PlayerDB, and wears down
        // armour and shield after hits.
        int dmg = 0;        //与えるダメージ
        int aSW = 0;        //行動パターン
        int eSW = 0;        //防具の使用回数減算で使用
        int rnd = 0;        //行動決定用の乱数
        string tmpTx = "";  //攻撃時表示用

        string wTx = "";

        // For example, a roll of 8 falls in the 7–9 band and takes Ac2. The roll is drawn before
        // the sleep check, so a sleeping monster still uses one up.
        rnd = CCommon.CreRan(1, 10);

        if (rnd >= 0 && rnd <= 6)
        {
            aSW = tBtl.Ac1;
        }
        if (rnd >= 7 && rnd <= 9)
        {
            aSW = tBtl.Ac2;
        }
        if (rnd >= 10)
        {
            aSW = tBtl.Ac3;
        }

        //眠っている場合
        if (tBtl.Kns >= 1)
        {
            tBtl.Kns--;

            if (tBtl.Kns > 0)
            {
                wTx = tBtl.Nm + " は眠っている...";
            }
            if (tBtl.Kns == 0)
            {
                wTx = tBtl.Nm + " は目を醒ました！";
            }
            return wTx;
        }

        //通常攻撃と属性攻撃
        if (aSW >= 1 && aSW <= 5)
        {
            eSW = 1;
            if (aSW == 1)
            {
                dmg = CCommon.fParam(tBtl.Pow);        //攻撃力は乱数計算
                dmg = dmg - Get_PlayerDef(1);                   //Playerの防御力減算
            }
            else
            {
                if (aSW == 2) { dmg = tBtl.Za1; }
                if (aSW == 3) { dmg = tBtl.Za2; }
                if (aSW == 4) { dmg = tBtl.Za3; }
                if (aSW == 5) { dmg = tBtl.Za4; }

                dmg = dmg - Get_PlayerDef(aSW);                //Playerの防御力減算
            }
            //ダメージ文表示
            tmpTx = " の攻撃。";
            if (aSW >= 2) { tmpTx = " の" + tBtl.zkTx[aSW - 2] + "攻撃"; }
            wTx = wTx + tBtl.Nm + tmpTx + "\n";

            // Damage of zero or less is shown as fully blocked and clamped to 0, so a high defence
            // never adds HP. NHP can reach zero or below here, and this method does not check it.
            if (dmg <= 0)
            {
                wTx = wTx + "あなたは完全に攻撃を防いだ！";
                dmg = 0;
            }
            if (dmg >= 1)
            {
                wTx = wTx + "あなたは " + dmg.ToString() + "のダメージを受けた！";
            }
            CDataBase.PlayerDB.NHP -= dmg;
        }

        //猛毒攻撃
        if (aSW == 6)
        {
            eSW = 0;
            wTx = wTx + tBtl.Nm + " の毒攻撃。";

            //判定１：既に猛毒状態の場合
            if (CDataBase.PlayerDB.PoisonSW >= 1)
            {
                wTx = wTx + "\nしかし、既に毒に侵されている。";
            }

            //判定２：猛毒にならない場合。
            if (CDataBase.PlayerDB.PoisonSW <= 0)
            {
                int chku = Get_PlayerDef(6);
                if (chku >= 1)
                {
                    wTx = wTx + "\nしかし、防具によって無効化された！";
                }
                if (chku <= 0)
                {
                    dmg = CCommon.CreRan(1, 10);
                    // A roll of 7 or more is resisted; 6 or less poisons the player.
                    if (dmg >= 7)
                    {
                        wTx = wTx + "\nあなたは毒に耐えた！";
                    }
                    if (dmg <= 6)
                    {
                        if (CDataBase.FieldDB.Lv == 1)
                        {
                            dmg = CCommon.CreRan(5, 15);
                        }
                        if (CDataBase.FieldDB.Lv == 2)
                        {
                            dmg = CCommon.CreRan(10, 20);
                        }
                        if (CDataBase.FieldDB.Lv == 3)
                        {
                            dmg = CCommon.CreRan(15, 25);
                        }
                        if (CDataBase.FieldDB.Lv == 4)
                        {
                            dmg = CCommon.CreRan(20, 35);
                        }

                        CDataBase.PlayerDB.PoisonSW = dmg;
                        wTx = wTx + "\nあなたは毒に侵された！";
                    }
                }
            }
        }

        //誘眠攻撃
        if (aSW == 7)
        {
            eSW = 0;
            wTx = wTx + tBtl.Nm + " の誘眠攻撃。";

            //判定１：既に誘眠状態の場合
            if (CDataBase.PlayerDB.SleepSW >= 1)
            {
                wTx = wTx + "\nしかし、既に眠っている。";
            }

            //判定２：誘眠にならない場合。
            if (CDataBase.PlayerDB.SleepSW <= 0)
            {
                int chku = Get_PlayerDef(7);
                if (chku >= 1)
                {
                    wTx = wTx + "\nしかし、防具によって無効化された！";
                }
                if (chku <= 0)
                {
                    dmg = CCommon.CreRan(1, 10);
                    if (dmg >= 5)
                    {
                        wTx = wTx + "\n あなたは誘眠に耐えた！";
                    }
                    if (dmg <= 4)
                    {
                        CDataBase.PlayerDB.SleepSW = CCommon.CreRan(1, 4);
                        wTx = wTx + "\n あなたは眠りに落ちた！";
                    }
                }
            }
        }

        //防御しているなら、使用回数を１引く
        if (eSW == 1)
        {
            cItem.ItemTaikyu_sub(7);
            cItem.ItemTaikyu_sub(8);
        }


        //効果音再生
        if (CDataBase.PlayerDB.SleepSW >= 1)
        {
            if (aSW == 1) { cSound.SEPlay(null, 8); }
            if (aSW == 2) { cSound.SEPlay(null, 10); }
            if (aSW == 3) { cSound.SEPlay(null, 11); }
            if (aSW == 4) { cSound.SEPlay(null, 11); }
            if (aSW == 5) { cSound.SEPlay(null, 12); }
            if (aSW >= 6) { cSound.SEPlay(null, 13); }
        }

        return wTx;
    }


    //----------------------------------------------
    // Playerの行動 ＞ 攻撃（通常・属性）
    //----------------------------------------------
    public string PlayerAct_Attack(int iNo, int wPos)
    {
        // 戦闘時表示取得
        string wTx = "";
        // The weapon is item iNo, and its durability is InvenDB.UseCnt[wPos - 2]. Physical and
        // element damage are computed separately, summed into wrk, and subtracted from tBtl.NHP.
        string tmpTx = "";

        int[] bAC = new int[4];//武器のATC
        int[] mAC = new int[4];//魔法ダメージ

        //アイテムNoからアイテムデータベースの位置を取得
        int p = System.Array.IndexOf(CDataBase.ItemDB.No, iNo);

        //命中判定用の乱数
        int hit = CCommon.CreRan(1, 20);

        //Playerの攻撃値
        int dmg = CDataBase.PlayerDB.Pow + CDataBase.PlayerDB.Pow_Add;

        //もし装備の使用回数が０なら、武器の攻撃力は加算されない
        if (CDataBase.InvenDB.UseCnt[(wPos - 2)] <= 0)
        {
            dmg = dmg - tBtl.Def;

        }
        int wrk = 0;
        if (CDataBase.InvenDB.UseCnt[(wPos - 2)] >= 1)
        {
            //ダメージ算出
            int cri = CDataBase.ItemDB.Cri[p];                      //武器の必中率
            int iNum = CCommon.fParam(CDataBase.ItemDB.Prm[p]);     //武器の攻撃力値を算出

            // On the weapon's last use the hit is forced; for cri 2 the critical is forced as well
            // below.
            if (CDataBase.InvenDB.UseCnt[(wPos - 2)] == 1)
            {
                hit = 1;        //使用回数があと１回のときは、必中にする
            }
            if (hit == 1)
            {
                //命中確定
                tmpTx = " 確かな手応え！";      //戦闘時表示取得

                //必中率
                if (cri == 1) { dmg = (dmg + iNum) * 2 - tBtl.Def; }    //ダメージ増加

                //必殺判定
                if (cri == 2)
                {
                    float wS = 0;
                    //必殺の乱数
                    int hit2 = CCommon.CreRan(1, 2);
                    if (CDataBase.InvenDB.UseCnt[(wPos - 2)] == 1)
                    {
                        hit2 = 1;    //使用回数があと１回のときは、必中にする
                    }
                    if (hit2 == 1)
                    {
                        // With the same numbers, a critical gives 20 * 2.5 - 5 = 45, otherwise 20
                        // * 1.5 - 5 = 25. The cast at the end drops any fraction.
                        wS = (dmg + iNum) * 2.5f - tBtl.Def;       //ダメージ増加
                        tmpTx = " 必殺の手応え！";  //戦闘時表示取得
                    }
                    if (hit2 != 1)
                    {
                        wS = (dmg + iNum) * 1.5f - tBtl.Def;       //ダメージ増加
                    }

                    dmg = (int)wS;
                }

                //固有属性
                if (cri == 3) { dmg = dmg + iNum; }                     //ダメージ増加
            }

            //乱数とダメージ算出
            if (hit != 1)
            {
                // An ordinary hit gives 12 + 8 - 5 = 15.
                dmg = dmg + iNum - tBtl.Def;   //武器の攻撃力分追加
            }


            //魔法ダメージ
            int zk = 0;

            bAC[0] = CDataBase.ItemDB.Zk1[p];     //武器の属性攻撃値取得
            bAC[1] = CDataBase.ItemDB.Zk2[p];     //武器の属性攻撃値取得
            bAC[2] = CDataBase.ItemDB.Zk3[p];     //武器の属性攻撃値取得
            bAC[3] = CDataBase.ItemDB.Zk4[p];     //武器の属性攻撃値取得

            //火属性
            if (bAC[0] >= 1)
            {
                zk = 0;
                mAC[zk] = bAC[zk] - tBtl.Zd1;        //モンスターの属性防御を引いて計算
                if (mAC[zk] <= 0) { mAC[zk] = 0; }
            }

            //風属性
            if (bAC[1] >= 1)
            {
                zk = 1;
                mAC[zk] = bAC[zk] - tBtl.Zd2;        //モンスターの属性防御を引いて計算
                if (mAC[zk] <= 0) { mAC[zk] = 0; }
            }

            //氷属性
            if (bAC[2] >= 1)
            {
                zk = 2;
                mAC[zk] = bAC[zk] - tBtl.Zd3;        //モンスターの属性防御を引いて計算
                if (mAC[zk] <= 0) { mAC[zk] = 0; }
            }

            //土属性
            if (bAC[3] >= 1)
            {
                zk = 3;
                mAC[zk] = bAC[zk] - tBtl.Zd4;        //モンスターの属性防御を引いて計算
                if (mAC[zk] <= 0) { mAC[zk] = 0; }
            }
        }

        //ダメージ確定
        if (dmg <= 0) { dmg = 0; }
        wrk = dmg + mAC[0] + mAC[1] + mAC[2] + mAC[3];
        if (wrk <= 0)
        {
            wrk = 1;
            dmg = 1;
        }

        //ダメージ文表示
        if (tmpTx == "") { wTx = CDataBase.ItemDB.Nm[p] + " で攻撃した。\n"; }
        if (tmpTx != "") { wTx = CDataBase.ItemDB.Nm[p] + " で攻撃。" + tmpTx + "\n"; }

        if (dmg <= 0) { wTx = wTx + tBtl.Nm + " にダメージを与えられない！\n"; }
        if (dmg >= 1) { wTx = wTx + tBtl.Nm + " に " + dmg.ToString() + " のダメージを与えた！\n"; }

        if (mAC[0] >= 1) { wTx = wTx + "さらに火弾が襲い掛かる。" + mAC[0].ToString() + " のダメージを与えた！\n"; }
        if (mAC[1] >= 1) { wTx = wTx + "さらに風刃で斬りつけた。" + mAC[1].ToString() + " のダメージを与えた！\n"; }

        if (mAC[2] >= 1) { wTx = wTx + "さらに氷塊を叩きつける。" + mAC[2].ToString() + " のダメージを与えた！\n"; }
        if (mAC[3] >= 1) { wTx = wTx + "さらに石弾が降り注ぐ。" + mAC[3].ToString() + " のダメージを与えた！\n"; }

        //威力が決まったのでHPを減らす
        tBtl.NHP -= wrk;
        return wTx;
    }


    //----------------------------------------------
    //Playerの行動 ＞ 攻撃（戦闘時のみ属性攻撃の不魔具）
    //----------------------------------------------
    public string PlayerAct_AttackZoku(int iNo)
    {
        // Handles a battle-only element item, which deals element damage only: no physical part
        // and no durability change. When several Zk fields are set, each later check replaces both
        // the sound and the damage, so earth overrides ice, ice overrides wind, and wind overrides
        // fire.
        string wTx = "";
        int mAC = 0;
        int sNo = 0;

        //アイテムNoからアイテムデータベースの位置を取得
        int p = System.Array.IndexOf(CDataBase.ItemDB.No, iNo);

        //魔法ダメージ
        if (CDataBase.ItemDB.Zk1[p] >= 1)
        {
            sNo = 10;
            mAC = CDataBase.ItemDB.Zk1[p] - tBtl.Zd1;
        }

        if (CDataBase.ItemDB.Zk2[p] >= 1)
        {
            sNo = 11;
            mAC = CDataBase.ItemDB.Zk2[p] - tBtl.Zd2;
        }

        if (CDataBase.ItemDB.Zk3[p] >= 1)
        {
            sNo = 11;
            mAC = CDataBase.ItemDB.Zk3[p] - tBtl.Zd3;
        }

        if (CDataBase.ItemDB.Zk4[p] >= 1)
        {
            sNo = 12;
            mAC = CDataBase.ItemDB.Zk4[p] - tBtl.Zd4;
        }

        //効果音再生
        if (sNo >= 1)
        {
            cSound.SEPlay(null, sNo);
        }


        //ダメージ文表示
        wTx = CDataBase.ItemDB.Nm[p] + " を使用した。\n";
        // A negative result is clamped to 0 so the monster cannot be healed, and the text reports
        // no effect.
        if (mAC <= 0)
        {
            wTx = wTx + tBtl.Nm + " には効果が無い...\n";
            mAC = 0;
        }
        if (mAC >= 1)
        {
            wTx = wTx + tBtl.Nm + " に " + mAC.ToString() + " のダメージを与えた！\n";
        }

        //威力が決まったのでHPを減らす
        tBtl.NHP -= mAC;
        return wTx;

    }


    //----------------------------------------------
    //Playerの防御力取得
    //optSW ：1 = 防具の防御力を加算した値も戻す
    //        2～5 = 属性防御力値を戻す
    //        6 = 猛毒無効 / 7 = 誘眠無効 なら１を戻す
    //----------------------------------------------
    public int Get_PlayerDef(int optSW)
    {
        // Sums the base defence with the armour (inventory slot 5) and shield (slot 6). optSW 1
        // gives physical defence, for example Def 6 + Def_Add 1 + armour 4 + shield 3 = 14. optSW
        // 2–5 gives element resistance. optSW 6 and 7 return 0, 1 or 2, which callers test with >=
        // 1.
        int w1 = 0, w4 = 0, w5 = 0, wP = 0;
        // The player's own defence counts only for physical defence; resistances and immunities
        // come from equipment alone.
        if (optSW == 1)
        {
            w1 = CDataBase.PlayerDB.Def + CDataBase.PlayerDB.Def_Add;     //防御力 + 一時上昇値
        }

        //防具
        if (CDataBase.InvenDB.ItemNo[5] >= 1)
        {
            wP = System.Array.IndexOf(CDataBase.ItemDB.No, CDataBase.InvenDB.ItemNo[5]);
            if (optSW == 1)
            {
                w4 = CCommon.fParam(CDataBase.ItemDB.Prm[wP]);     //防具の防御力値を算出
            }
            if (optSW == 2)
            {
                w4 = CDataBase.ItemDB.Zk1[wP];     //防具の防御力値を算出
            }
            if (optSW == 3)
            {
                w4 = CDataBase.ItemDB.Zk2[wP];     //防具の防御力値を算出
            }
            if (optSW == 4)
            {
                w4 = CDataBase.ItemDB.Zk3[wP];     //防具の防御力値を算出
            }
            if (optSW == 5)
            {
                w4 = CDataBase.ItemDB.Zk4[wP];     //防具の防御力値を算出
            }
            if (optSW == 6)
            {
                // Add 2 on an item marks poison immunity; Add 1 marks sleep immunity.
                if (CDataBase.ItemDB.Add[wP] == 2) { w4 = 1; }
            }
            if (optSW == 7)
            {
                if (CDataBase.ItemDB.Add[wP] == 1) { w4 = 1; }
            }

            //使用回数が０だと、防御力無効
            if (CDataBase.InvenDB.UseCnt[5] <= 0)
            {
                if (w4 >= 1)
                {
                    w4 = 0;
                }
            }
        }


        //盾
        if (CDataBase.InvenDB.ItemNo[6] >= 1)
        {
            wP = System.Array.IndexOf(CDataBase.ItemDB.No, CDataBase.InvenDB.ItemNo[6]);
            if (optSW == 1)
            {
                w5 = CCommon.fParam(CDataBase.ItemDB.Prm[wP]);     //盾の防御力値を算出
            }
            if (optSW == 2)
            {
                w5 = CDataBase.ItemDB.Zk1[wP];     //防具の防御力値を算出
            }
            if (optSW == 3)
            {
                w5 = CDataBase.ItemDB.Zk2[wP];     //防具の防御力値を算出
            }
            if (optSW == 4)
            {
                w5 = CDataBase.ItemDB.Zk3[wP];     //防具の防御力値を算出
            }
            if (optSW == 5)
            {
                w5 = CDataBase.ItemDB.Zk4[wP];     //防具の防御力値を算出
            }
            if (optSW == 6)
            {
                if (CDataBase.ItemDB.Add[wP] == 2) { w5 = 1; }
            }
            if (optSW == 7)
            {
                if (CDataBase.ItemDB.Add[wP] == 1) { w5 = 1; }
            }

            //使用回数が０だと、防御力無効
            if (CDataBase.InvenDB.UseCnt[6] <= 0)
            {
                if (w5 >= 1)
                {
                    w5 = 0;
                }
            }
        }

        if (CDataBase.DebugSW)
        {
            print("素の防御力：" + w1.ToString() + " /鎧：" + w4.ToString() + " /盾：" + w5.ToString());
        }
        return w1 + w4 + w5;
    }




    //----------------------------------------------
    // レベルアップ処理
    //----------------------------------------------
    public string Get_LevelUp_Text()
    {
        // Raises exactly one level per call and keeps leftover experience: Exp 130 with Nxt 100
        // leaves 30. ExpDB must have a row whose Lvl equals the new level, or IndexOf returns -1
        // and the reads below throw.
        string wTx = "";
        int p = 0;
        int w4 = 0;
        int w5 = 0;
        int w6 = 0;

        CDataBase.PlayerDB.Exp -= CDataBase.PlayerDB.Nxt;         //次の経験値引く

        CDataBase.PlayerDB.Lvl++;

        p = System.Array.IndexOf(CDataBase.ExpDB.Lvl, CDataBase.PlayerDB.Lvl);

        wTx = "あなたは経験を積んでより強くなった。\n\n";
        wTx = wTx + "レベル" + CDataBase.PlayerDB.Lvl.ToString() + " になった！\n";

        // The gains are computed before the stats are overwritten. MHP 50 against a table value of
        // 58 prints "最大HPが 8 増えた". A zero or negative difference is not printed, but the stat is
        // still set to the table value.
        w4 = CDataBase.ExpDB.MHP[p] - CDataBase.PlayerDB.MHP;    //次レベルと現レベルの差分
        w5 = CDataBase.ExpDB.Pow[p] - CDataBase.PlayerDB.Pow;    //次レベルと現レベルの差分
        w6 = CDataBase.ExpDB.Def[p] - CDataBase.PlayerDB.Def;    //次レベルと現レベルの差分

        if (w4 > 0)
        {
            wTx = wTx + "最大HPが " + w4.ToString() + " 増えた。\n";
        }
        if (w5 > 0)
        {
            wTx = wTx + "攻撃力が " + w5.ToString() + " あがった。\n";
        }
        if (w6 > 0)
        {
            wTx = wTx + "防御力が " + w6.ToString() + " あがった。\n";
        }

        //　新ステータス
        CDataBase.PlayerDB.MHP = CDataBase.ExpDB.MHP[p];                //最大HP
        CDataBase.PlayerDB.Pow = CDataBase.ExpDB.Pow[p];                //攻撃力
        CDataBase.PlayerDB.Def = CDataBase.ExpDB.Def[p];                //防御力
        CDataBase.PlayerDB.Nxt = CDataBase.ExpDB.Nxt[p];                //次の経験値設定
        return wTx;

    }

    //----------------------------------------------
    //お金と経験値の取得
    //----------------------------------------------
    public string Get_Gold_and_Exp()
    {
        // Adds the monster's reward and caps both totals at 29999. For example, Gld 29950 plus 80
        // becomes 29999, while the text still reports 80.
        string wTx = "";
        wTx = tBtl.Nm + " を倒した！\n";
        wTx = wTx + tBtl.Gol.ToString() + "Gと " + tBtl.Exp.ToString() + "の経験値を得た！\n";

        CDataBase.PlayerDB.Gld += tBtl.Gol;                         //所持金増加
        CDataBase.PlayerDB.Exp += tBtl.Exp;                         //経験値増加
        if (CDataBase.PlayerDB.Gld >= 29999)
        {
            CDataBase.PlayerDB.Gld = 29999;
        }
        if (CDataBase.PlayerDB.Exp >= 29999)
        {
            CDataBase.PlayerDB.Exp = 29999;
        }
        return wTx;
    }

    //----------------------------------------------
    //Playerの速度をアイテム毎に比較して決める
    //----------------------------------------------
    public void Get_PlayerSPD(int wPos)
    {
        // wPos marks the equipment in use, at InvenDB slot wPos - 2. Armour (slot 5) and shield
        // (slot 6) are added unless they are the item in use (wPos 7 or 8), so they are never
        // counted twice.
        int iNo = CDataBase.InvenDB.ItemNo[(wPos - 2)];     //アイテムNo

        //武器に装備してるアイテムを取り出す
        int p = System.Array.IndexOf(CDataBase.ItemDB.No, iNo);
        int SP = CDataBase.ItemDB.SPD[p];

        //武器の隣の装備品があり、今回装備している装備品“以外”のとき
        iNo = CDataBase.InvenDB.ItemNo[5];  //防具
        if (iNo >= 1 && wPos != 7)
        {
            p = System.Array.IndexOf(CDataBase.ItemDB.No, iNo);
            SP = SP + CDataBase.ItemDB.SPD[p];
        }
        iNo = CDataBase.InvenDB.ItemNo[6];  //盾
        if (iNo >= 1 && wPos != 8)
        {
            p = System.Array.IndexOf(CDataBase.ItemDB.No, iNo);
            SP = SP + CDataBase.ItemDB.SPD[p];
        }

        // Level adds a fifth of itself, truncated: Lvl 12 gives 2.4, which becomes 2.
        SP = SP + (int)(CDataBase.PlayerDB.Lvl * 0.2f);     //レベル分足す

        tBtl.PC_SPD = SP;
    }


    //----------------------------------------------
    //Playerの死亡処理
    //----------------------------------------------
    public void Death_PlayerProc(string wTx)
    {
        // wTx is text to show before the defeat line, such as the last attack message. This needs
        // Set_Objects_CBattle to have filled MsgTMP, HelpTMP, cSound and cSub.
        CDataBase.PlayerDB.GameOverSW = 1;              //ゲームオーバー赤色点滅ON

        //表示メッセージ（死亡表示）は変数受け取り
        MsgTMP.text = wTx + "あなたは倒れた...";

        HelpTMP.text = "［Ｚ］or［Ｘ］タイトル画面へ";
        // The load option appears only when CDataKanri.DataFileSonzai(0) returns 1.
        if (CDataKanri.DataFileSonzai(0) == 1)
        {
            HelpTMP.text = "［Ｚ］データロード　［Ｘ］タイトル画面へ";
        }

        cSound.BGMPlay(null, 6);            //ゲームオーバー音楽へ変更

        // The status is redrawn after GameOverSW is set so it appears in its game-over colouring.
        cSub.Display_PcStatus();            //ステータス赤色表示・名前表示の為ここで再表示
    }


    //----------------------------------------------
    //Monsterの　tBtl　にデータをセットし直す
    //----------------------------------------------
    public void Get_MonsterData_to_tBtl(int wNo)
    {
        // Loads monster wNo into tBtl and rolls its drop. wNo must be in MonsDB.No, or the -1
        // index throws.
        int dRan = 0;

        dRan = CCommon.CreRan(1, 100);          //ドロップ乱数発生


        int p = System.Array.IndexOf(CDataBase.MonsDB.No, wNo);

        tBtl.No = CDataBase.MonsDB.No[p];
        tBtl.Nm = CDataBase.MonsDB.Nm[p];
        tBtl.MHP = CDataBase.MonsDB.hp[p];
        // Each call restores full HP and clears Kns, so nothing carries over from the previous
        // fight.
        tBtl.NHP = tBtl.MHP;
        tBtl.Pow = CDataBase.MonsDB.Pow[p];
        tBtl.Def = CDataBase.MonsDB.Def[p];
        tBtl.SPD = CDataBase.MonsDB.SPD[p];

        tBtl.Za1 = CDataBase.MonsDB.Za1[p];
        tBtl.Za2 = CDataBase.MonsDB.Za2[p];
        tBtl.Za3 = CDataBase.MonsDB.Za3[p];
        tBtl.Za4 = CDataBase.MonsDB.Za4[p];

        tBtl.Zd1 = CDataBase.MonsDB.Zd1[p];
        tBtl.Zd2 = CDataBase.MonsDB.Zd2[p];
        tBtl.Zd3 = CDataBase.MonsDB.Zd3[p];
        tBtl.Zd4 = CDataBase.MonsDB.Zd4[p];
        tBtl.Zd5 = CDataBase.MonsDB.Zd5[p];
        tBtl.Zd6 = CDataBase.MonsDB.Zd6[p];

        tBtl.Ac1 = CDataBase.MonsDB.Ac1[p];
        tBtl.Ac2 = CDataBase.MonsDB.Ac2[p];
        tBtl.Ac3 = CDataBase.MonsDB.Ac3[p];

        tBtl.Exp = CDataBase.MonsDB.Exp[p];
        tBtl.Gol = CDataBase.MonsDB.Gol[p];

        tBtl.Dr1 = CDataBase.MonsDB.Dr1[p];
        tBtl.Dr2 = CDataBase.MonsDB.Dr2[p];
        tBtl.Dr3 = CDataBase.MonsDB.Dr3[p];
        tBtl.Dr4 = CDataBase.MonsDB.Dr4[p];
        tBtl.Dr5 = CDataBase.MonsDB.Dr5[p];

        //ドロップ
        tBtl.DrN = 0;
        tBtl.Kns = 0;                           //眠っているは０が初期値

        // Rolls 0–35 give Dr1, 36–60 Dr2, 61–70 Dr3, 71–75 Dr4 and 76–80 Dr5; any roll above 80
        // leaves DrN at 0. For example, a roll of 65 gives Dr3.
        if (dRan >= 0 && dRan <= 35) { tBtl.DrN = tBtl.Dr1; }
        if (dRan >= 36 && dRan <= 60) { tBtl.DrN = tBtl.Dr2; }
        if (dRan >= 61 && dRan <= 70) { tBtl.DrN = tBtl.Dr3; }
        if (dRan >= 71 && dRan <= 75) { tBtl.DrN = tBtl.Dr4; }
        if (dRan >= 76 && dRan <= 80) { tBtl.DrN = tBtl.Dr5; }
    }



    //----------------------------------------------
    // モンスター情報の表示用文字列を作成
    // 格闘 / 属性攻撃 / 属性耐性 / 弱点 / ドロップ/その他)
    //----------------------------------------------
    public string Display_MonsterData(int MnNo)
    {
        // Builds the text from MonsDB and DropDB by monster number, so it also works outside
        // battle; only the HP line reads tBtl. w[0] holds the stats, w[1] the attacks, w[2] the
        // resistances and w[3] the drops.
        string[] w = new string[]
        { "", "", "", "" };
        string[] wno = new string[]
        { "", "", "", "" };
        string[] dTx = new string[]
        { "", "", "", "" };
        string w4 = "";

        int p = System.Array.IndexOf(CDataBase.MonsDB.No, MnNo);

        // wFP[0] and wFP[1] are the minimum and maximum of the Pow string, shown next to the raw
        // string.
        int[] wFP = CCommon.fParam_min_max(CDataBase.MonsDB.Pow[p]);

        w[0] = CDataBase.MonsDB.Nm[p] + "\n\n";
        // In battle the current HP is taken from tBtl; outside battle only the maximum is shown.
        if (CDataBase.tmp_Battle_SW >= 1)
        {
            w[0] = w[0] + " ＨＰ ： " + tBtl.NHP.ToString() + " / "
                    + CDataBase.MonsDB.hp[p].ToString() + "\n";
        }
        if (CDataBase.tmp_Battle_SW <= 0)
        {
            w[0] = w[0] + " ＨＰ ： " + CDataBase.MonsDB.hp[p].ToString() + "\n";
        }
        w[0] = w[0] + " 攻撃 ： " + CDataBase.MonsDB.Pow[p] + " ( " + wFP[0].ToString()
                + "～" + wFP[1].ToString() + " )\n";
        w[0] = w[0] + " 防御 ： " + CDataBase.MonsDB.Def[p].ToString() + "\n";
        w[0] = w[0] + " 速度 ： " + CDataBase.MonsDB.SPD[p].ToString() + "\n";
        w[0] = w[0] + " ExP  ： " + CDataBase.MonsDB.Exp[p].ToString() + "\n";
        w[0] = w[0] + " Gold ： " + CDataBase.MonsDB.Gol[p].ToString() + "\n\n\n";

        //属性攻撃表示処理
        wno[0] = CDataBase.MonsDB.Za1[p].ToString();
        dTx[0] = CDataBase.MonsDB.Zd1[p].ToString();
        wno[1] = CDataBase.MonsDB.Za2[p].ToString();
        dTx[1] = CDataBase.MonsDB.Zd2[p].ToString();
        wno[2] = CDataBase.MonsDB.Za3[p].ToString();
        dTx[2] = CDataBase.MonsDB.Zd3[p].ToString();
        wno[3] = CDataBase.MonsDB.Za4[p].ToString();
        dTx[3] = CDataBase.MonsDB.Zd4[p].ToString();

        //メッセージボード幅が変わらないよう「３桁対応」表示に揃える
        for (int i = 0; i < wno.Length; i++)
        {
            //攻撃側
            if (wno[i].Length == 1)
            {
                wno[i] = "  " + wno[i];     //「  」は半角２つ
            }
            if (wno[i].Length == 2)
            {
                wno[i] = " " + wno[i];      //「 」は半角
            }

            //防御側
            if (dTx[i].Length == 1)
            {
                dTx[i] = "  " + dTx[i];
            }
            if (dTx[i].Length == 2)
            {
                dTx[i] = " " + dTx[i];
            }
        }

        w[1] = " 属性攻撃 ： 炎" + wno[0] + "　 風" + wno[1] + "　 氷" + wno[2] + "　 土" + wno[3];
        w[2] = " 属性耐性 ： 炎" + dTx[0] + "　 風" + dTx[1] + "　 氷" + dTx[2] + "　 土" + dTx[3];

        // The sleep checks run after the poison checks, so a monster with both actions shows only
        // 誘眠.
        if (CDataBase.MonsDB.Ac1[p] == 6) { w4 = "猛毒"; }
        if (CDataBase.MonsDB.Ac2[p] == 6) { w4 = "猛毒"; }
        if (CDataBase.MonsDB.Ac3[p] == 6) { w4 = "猛毒"; }
        if (CDataBase.MonsDB.Ac1[p] == 7) { w4 = "誘眠"; }
        if (CDataBase.MonsDB.Ac2[p] == 7) { w4 = "誘眠"; }
        if (CDataBase.MonsDB.Ac3[p] == 7) { w4 = "誘眠"; }

        if (w4 != "") { w[1] = w[1] + " / " + w4; }

        if (CDataBase.MonsDB.Zd6[p] >= 1) { w[2] = w[2] + " / 昏睡"; }

        w[1] = w[1] + "\n";
        w[2] = w[2] + "\n\n";


        //ドロップ
        string[] itemDR = new string[]
        { "？？？", "？？？", "？？？", "？？？", "？？？" };

        //ドロップデータ取得
        int pp = System.Array.IndexOf(CDataBase.DropDB.dMNo, MnNo);
        for (int i = 0; i < itemDR.Length; i++)
        {
            int wD = 0, dN = -1;

            if (i == 0) { wD = CDataBase.DropDB.dDr1[pp]; }
            if (i == 1) { wD = CDataBase.DropDB.dDr2[pp]; }
            if (i == 2) { wD = CDataBase.DropDB.dDr3[pp]; }
            if (i == 3) { wD = CDataBase.DropDB.dDr4[pp]; }
            if (i == 4) { wD = CDataBase.DropDB.dDr5[pp]; }

            if (wD >= 1)
            {
                dN = System.Array.IndexOf(CDataBase.ItemDB.No, wD);       //アイテム探して
                itemDR[i] = CDataBase.ItemDB.Nm[dN];                      //アイテムNoと名前格納
            }
        }

        w[3] = " ドロップアイテム\n";
        w[3] = w[3] + "　　・ " + itemDR[0] + "\n";
        w[3] = w[3] + "　　・ " + itemDR[1] + "\n";
        w[3] = w[3] + "　　・ " + itemDR[2] + "\n";
        w[3] = w[3] + "　　・ " + itemDR[3] + "\n";
        w[3] = w[3] + "　　・ " + itemDR[4];

        return w[0] + w[1] + w[2] + w[3];

    }

}
