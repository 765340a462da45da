/*
 * Holds the game's shared data as static fields. Flags and scratch values sit on the class, and
 * nested structs, whose members are all static, each act as one global table rather than a value
 * to copy. The table structs keep parallel arrays, where one index across every array forms one
 * record; imItem and imMons hold a single record in the matching field layout. CCommon reads
 * DebugSW to gate its debug logging and an early return.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CDataBase : MonoBehaviour
{
    // ----- MonoBehaviour 派生クラスは構造体にできない

    public static bool DebugSW = false;
    public static bool TrialSW = true;

    /// <summary>
    /// These arrays are allocated once when the class is first used. Int entries start at 0, and
    /// tmp_Data_str entries start as null until assigned.
    /// </summary>
    public static int[] tmp_Data_int = new int[9];
    public static string[] tmp_Data_str = new string[9];
    public static int[] tmp_Bukiya_Itm = new int[ 7 ];
    public static int tmp_Bukiya_Cre = 0;
    public static int tmp_Battle_SW = 0;

    // 1行差以上のスキップと、無操作タイマーでの操作猶予は、入力がある場合反応したので
    // 再判定のため記載
    public static bool Chk_InputAction = false;
    public static int Chk_ClearSW = 0;
    public static int Chk_Platform = 0;
    public static string Path_DataFolder = "";

    // プレイヤー系データベース
    public struct PlayerDB
    {
        /// <summary>
        /// Every member is static, so any code, with or without a PlayerDB value, reads the same
        /// data. SvTime starts empty and the ints start at 0.
        /// </summary>
        public static string SvTime = "";
        public static int Lvl;
        public static int Exp;
        public static int Nxt;
        public static int Gld;
        public static int MHP;
        public static int NHP;
        public static int Pow;
        public static int Def;
        public static int FLv;
        public static int Pow_Add;
        public static int Def_Add;
        public static int PoisonSW;
        public static int SleepSW;
        public static int GameOverSW;
    }


    public struct InvenDB
    {
        /// <summary>
        /// Both arrays have seven slots, so one slot index covers both.
        /// </summary>
        public static int[] ItemNo = new int[7];
        public static int[] UseCnt = new int[7];
    }


    // かき集めドロップ関連データベース
    public struct DropDB
    {
        /// <summary>
        /// Each of the 30 slots pairs one dMNo value with the dDr1 to dDr5 values at the same
        /// index.
        /// </summary>
        public static int[] dMNo = new int[30];  // モンスター番号
        public static int[] dDr1 = new int[30];
        public static int[] dDr2 = new int[30];
        public static int[] dDr3 = new int[30];
        public static int[] dDr4 = new int[30];
        public static int[] dDr5 = new int[30];
    }

    // アイテムデータベース
    public struct ItemDB
    {
        /// <summary>
        /// Every ItemDB array has 70 slots, and index i across them forms one record with the
        /// fields imItem holds singly.
        /// </summary>
        public static int[] No = new int[70];
        public static string[] Nm = new string[70];
        public static int[] sw = new int[70];
        public static string[] Prm = new string[70];
        public static int[] SPD = new int[70];
        public static int[] Zk1 = new int[70];
        public static int[] Zk2 = new int[70];
        public static int[] Zk3 = new int[70];
        public static int[] Zk4 = new int[70];
        public static int[] Tai = new int[70];
        public static int[] Gol = new int[70];
        public static int[] Cri = new int[70];
        public static int[] Add = new int[70];
    }

    // モンスターデータベース
    public struct MonsDB
    {
        /// <summary>
        /// Each of the 30 monster slots spreads across these parallel arrays at one index; Pow is
        /// text, not a number.
        /// </summary>
        public static int[] No = new int[30];
        public static string[] Nm = new string[30];
        public static int[] hp = new int[30];
        public static string[] Pow = new string[30];
        public static int[] Def = new int[30];
        public static int[] SPD = new int[30];
        public static int[] Za1 = new int[30];
        public static int[] Za2 = new int[30];
        public static int[] Za3 = new int[30];
        public static int[] Za4 = new int[30];
        public static int[] Zd1 = new int[30];
        public static int[] Zd2 = new int[30];
        public static int[] Zd3 = new int[30];
        public static int[] Zd4 = new int[30];
        public static int[] Zd5 = new int[30];
        public static int[] Zd6 = new int[30];
        public static int[] Ac1 = new int[30];
        public static int[] Ac2 = new int[30];
        public static int[] Ac3 = new int[30];
        public static int[] Exp = new int[30];
        public static int[] Gol = new int[30];
        public static int[] Dr1 = new int[30];
        public static int[] Dr2 = new int[30];
        public static int[] Dr3 = new int[30];
        public static int[] Dr4 = new int[30];
        public static int[] Dr5 = new int[30];
    }
    // プレイヤー獲得経験値データベース
    public struct ExpDB
    {
        /// <summary>
        /// Thirty rows of parallel arrays, one index per row, all starting at 0.
        /// </summary>
        public static int[] Lvl = new int[30];
        public static int[] Nxt = new int[30];
        public static int[] MHP = new int[30];
        public static int[] Pow = new int[30];
        public static int[] Def = new int[30];

    }
    // 戦闘場面の配列を設定
    public struct EncounterDB
    {
        /// <summary>
        /// Nine rows across four parallel arrays; unset rows read as 0.
        /// </summary>
        public static int[] Lv = new int[9];
        public static int[] Ct = new int[9];
        public static int[] MonMn = new int[9];
        public static int[] MonMx = new int[9];

    }
    // 地形
    public struct FieldDB
    {
        public static int Lv = 0;
        public static string[] Nm = new string[5];
        public static int Ct = 0;
        /// <summary>
        /// FieldDB mixes single values with arrays; Nm entries stay null until assigned.
        /// </summary>
        public static int[] Iv = new int[31];
    }


    // -- 能動更新オブジェクトのタグ　＝　色数
    public struct ClrUpdDB
    {
        // -- オブジェクトを格納
        public static GameObject[] UpdOBJ = new GameObject[50];

        /// <summary>
        /// UpdOBJ holds up to 50 references, null until filled. TagClr holds three colours, each
        /// starting as Color32's default with all channels 0.
        /// </summary>
        public static Color32[] TagClr = new Color32[3];
    }

    // -- 保存用の配列に格納して保存するデータベース
    public struct imItem
    {
        public static int No= 0;
        public static string Nm="";
        public static int sw = 0;
        /// <summary>
        /// Prm holds text in the count D faces form that CCommon.fParam rolls and fParam_min_max
        /// bounds.
        /// </summary>
        public static string Prm= ""; // ex 2D4
        public static int SPD = 0;

        // -- 属性攻撃力
        public static int Zk1 = 0;
        public static int Zk2 = 0;
        public static int Zk3= 0;
        public static int Zk4 = 0;
        // -- 最大何重掛け出来るか
        public static int Tai = 0;
        public static int Gol = 0;
        // -- クリティカルアップの％値
        public static int Cri = 0;
        public static int Add = 0;
    }

    public struct imMons
    {
        /// <summary>
        /// Holds a single monster record, with fields named like MonsDB's arrays but holding
        /// scalars.
        /// </summary>
        public static int No= 0;
        public static string Nm = "";
        public static int hp = 0;
        public static string Pow = ""; //ex 2D
        public static int Def = 0;
        public static int SPD = 0;

        public static int Za1 = 0;
        public static int Za2 = 0;
        public static int Za3 = 0;
        public static int Za4 = 0;
        public static int Zd1 = 0;
        public static int Zd2 = 0;
        public static int Zd3 = 0;
        public static int Zd4 = 0;
        public static int Zd5 = 0;
        public static int Zd6 = 0;
        public static int Ac1 = 0;
        public static int Ac2 = 0;
        public static int Ac3 = 0;
        public static int Exp = 0;
        public static int Gol = 0;
        public static int Dr1 = 0;
        public static int Dr2 = 0;
        public static int Dr3 = 0;
        public static int Dr4 = 0;
        public static int Dr5 = 0;
    }

    // コンフィグ設定データベース
    public struct ConfigDB
    {
        /// <summary>
        /// Both volumes start at 0, and no range is enforced here.
        /// </summary>
        public static int BGM_Vol;
        public static int SE_Vol;

    }
}
