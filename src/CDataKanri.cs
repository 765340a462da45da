/*
 * Moves game data between the static tables in CDataBase and files. Built-in CSV TextAssets fill
 * the item, monster, encounter and experience tables. Editable CSV copies of the item and monster
 * tables are exported and imported again, with checks on each row. The player save and the config
 * are stored as binary files, each ending in a checksum. Each load/save pair shares one field
 * order and one checksum formula, so a change on one side must be made on the other. A list of
 * tagged UI objects is also kept and recolored by the player's remaining HP.
 */
using System.IO;
using System.Text;
using UnityEngine;
using System;

/// <summary>
/// All members are static and work on CDataBase state. The MonoBehaviour base supplies the static
/// print used for log output.
/// </summary>
public class CDataKanri : MonoBehaviour
{
    //
    // 編集データインポート
    //--------------------------------------
    // optSW = 0   Edit_ItemData
    //       = 1   Edit_MonsterData
    //--------------------------------------
    //
    static string iItemT1   = "comment,アイテム番号,アイテム名,種別スイッチ,効果パラメータ,行動速度,";
    /// <summary>
    /// Completes the item title row. iItemT1 ends in a comma, so the joined string splits into 14
    /// titles, and title n names CSV column n. Column 0 is the comment/data/nothing marker. The
    /// import uses this index match to label its errors.
    /// </summary>
    static string iItemT2   = "炎属性,風属性,氷属性,土属性,耐久値,価格,クリティカル区分,その他";
    /// <summary>
    /// The four monster title parts hold 7, 9, 5 and 5 titles. Joined, they give 26 titles,
    /// matching columns 0 to 25 that the monster import reads.
    /// </summary>
    static string iMonsT1   = "comment,モンスター番号,モンスター名,最大HP,基本攻撃力,基本防御力,行動速度,";
    static string iMonsT2   = "炎攻撃,風攻撃,氷攻撃,土攻撃,炎耐性,風耐性,氷耐性,土耐性,誘眠耐性,";
    static string iMonsT3   = "行動1,行動2,行動3,経験値,お金(G),";
    static string iMonsT4   = "ドロップ1,ドロップ2,ドロップ3,ドロップ4,ドロップ5";

    /// <summary>
    /// Error suffixes for report lines of the form "N行目-" plus a column title plus the message.
    /// ErrMsg0 follows the line number directly. ErrMsg4 to ErrMsg7 state the ranges that
    /// importItemData_check enforces.
    /// </summary>
    static string ErrMsg0 = "[Err] comment/data/nothing の指定が無い;";
    static string ErrMsg1 = "[Err] 数字データではない or 空文字である";
    static string ErrMsg2 = "[Err] アイテム番号の有効範囲は101～999です（101と999は必須）";
    static string ErrMsg3 = "[Err] 種別スイッチが規定値ではありません（Readme.pdfを参照ください）";
    static string ErrMsg4 = "[Err] 有効範囲は-99～99です";
    static string ErrMsg5 = "[Err] 有効範囲は1～99です";
    static string ErrMsg6 = "[Err] 有効範囲は1～9999です";
    static string ErrMsg7 = "[Err] 有効範囲は0～3です";
    /// <summary>
    /// Report text built by Edit_Data_Import. It is reset at the start of each import and printed
    /// at the end, so it only holds messages from the latest import.
    /// </summary>
    static string result = "";

    /// <summary>
    /// Reads Edit_ItemData.csv (optSW 0) or Edit_MonsterData.csv (optSW 1) from the data folder
    /// into ItemDB or MonsDB. Only data and nothing rows advance the slot index, so the nth such
    /// row goes to slot n-1, the same layout Edit_Data_Export writes. Item rows that fail a check
    /// are reported and leave their slot as it was. Monster rows are stored without checks.
    /// </summary>
    public static void Edit_Data_Import(int optSW)
    {
        string strPath = CDataBase.Path_DataFolder;
        string iContents = iItemT1 + iItemT2;

        if (optSW == 0)
        {
            strPath = strPath + "/Edit_ItemData.csv";
            iContents = iItemT1 + iItemT2;
        }

        if (optSW == 1)
        {
            strPath = strPath + "/Edit_MonsterData.csv";
            iContents = iMonsT1 + iMonsT2 + iMonsT3 + iMonsT4;
        }

        using FileStream stream = new FileStream(strPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
        // The stream is opened with FileShare.ReadWrite, so the file can be read even while
        // another process holds it open for writing. The using declaration disposes the stream
        // when the method ends.
        StreamReader reader = new StreamReader(stream, Encoding.UTF8);

        // Indexes line up with CSV columns. For items, arrTitle[5] is the speed title and
        // arrTitle[11] is the price title.
        string[] arrTitle = iContents.Split(",");
        // Starts at -1 so that the first data or nothing row moves it to slot 0.
        int edix = -1;
        int iNum = 0;

        result = "";

        while (reader.Peek() != -1)
        {
            string ln = reader.ReadLine();
            // Splitting is on plain commas with no quote handling, so text fields must not contain
            // commas. A data row with fewer fields than the code indexes throws
            // IndexOutOfRangeException.
            string[] items = ln.Split(',');
            // spw[ix] records whether column ix passed. spw[0] records that the first field was a
            // known keyword. Item rows only use entries 0 to 13.
            bool[] spw = new bool[26];
            int iErr = 0;
            int iRslt = 0;

            iNum++;

            //-------------
            // comment行
            //-------------
            if (items[0] == "comment")
            {
                // The title row that export writes also starts with "comment", so it is skipped
                // here without moving edix.
                spw[0] = true;
                continue;
            }
            //------------------------
            // data行 or nothing行
            //------------------------
            if (items[0] == "data" || items[0] == "nothing")
            {
                spw[0] = true;
                // The slot advances before the nothing check, so empty slots keep their position
                // in the table.
                edix++;

                if (items[0] == "nothing")
                {
                    // A nothing row leaves the slot's current contents untouched.
                    continue;
                }

                //------------------
                // アイテム処理
                //------------------
                if (optSW == 0)
                {
                    // TryParse writes straight into the shared staging record CDataBase.imItem and
                    // sets the field to 0 when it fails. The returned flag marks the column. Empty
                    // text and non-integer text both fail.
                    spw[1] = int.TryParse(items[1], out CDataBase.imItem.No);
                    spw[3] = int.TryParse(items[3], out CDataBase.imItem.sw);
                    spw[5] = int.TryParse(items[5], out CDataBase.imItem.SPD);
                    spw[6] = int.TryParse(items[6], out CDataBase.imItem.Zk1);
                    spw[7] = int.TryParse(items[7], out CDataBase.imItem.Zk2);
                    spw[8] = int.TryParse(items[8], out CDataBase.imItem.Zk3);
                    spw[9] = int.TryParse(items[9], out CDataBase.imItem.Zk4);
                    spw[10] = int.TryParse(items[10], out CDataBase.imItem.Tai);
                    spw[11] = int.TryParse(items[11], out CDataBase.imItem.Gol);
                    spw[12] = int.TryParse(items[12], out CDataBase.imItem.Cri);
                    spw[13] = int.TryParse(items[13], out CDataBase.imItem.Add);

                    // Name and parameter are text columns, so the only check here is that they are
                    // not empty.
                    CDataBase.imItem.Nm = items[2];

                    if (items[2] != "")
                    { spw[2] = true; }

                    CDataBase.imItem.Prm = items[4];

                    if (items[4] != "")
                    { spw[4] = true; }

                    //-------------
                    // Format OK?
                    //-------------
                    for (int ix = 0; ix <= 13; ix++)
                    {

                        // Every failing column of the row is reported, not just the first. For
                        // example, a row with a bad speed and a bad price produces two messages,
                        // naming 行動速度 and 価格.
                        if (spw[ix] == false)
                        {
                            result = result + iNum.ToString() + "行目-" + arrTitle[ix] + ErrMsg1 + "\n";
                            iErr++;
                        }

                    }

                    // Any parse failure skips the range checks and the store, so the slot keeps
                    // its previous contents.
                    if (iErr >= 1)
                    {
                        continue;
                    }

                    // Only the first failing range check is returned, so at most one range error
                    // is reported per row. The check can also shorten imItem.Nm in place before it
                    // is stored.
                    iRslt = importItemData_check();

                    if (iRslt == 91)
                    {
                        result = result + iNum.ToString() + "行目-" + arrTitle[1] + ErrMsg2 + "\n";
                        continue;
                    }

                    if (iRslt == 92)
                    {
                        result = result + iNum.ToString() + "行目-" + arrTitle[3] + ErrMsg3 + "\n";
                        continue;
                    }

                    // Codes 93 to 97 map to columns 5 to 9 by subtracting 88. For example, 93
                    // gives arrTitle[5], speed, and 97 gives arrTitle[9].
                    if (iRslt >= 93 && iRslt <= 97)
                    {
                        result = result + iNum.ToString() + "行目-" + arrTitle[(iRslt - 88)] + ErrMsg4 + "\n";
                        continue;
                    }

                    if (iRslt == 98)
                    {
                        result = result + iNum.ToString() + "行目-" + arrTitle[10] + ErrMsg5 + "\n";
                        continue;
                    }

                    if (iRslt == 99)
                    {
                        result = result + iNum.ToString() + "行目-" + arrTitle[11] + ErrMsg6 + "\n";
                        continue;
                    }
                    
                    // Codes 88 and 89 share ErrMsg7's 0–3 range and name columns 12 and 13.
                    if (iRslt == 88)
                    {
                        result = result + iNum.ToString() + "行目-" + arrTitle[12] + ErrMsg7 + "\n";
                        continue;
                    }

                    if (iRslt == 89)
                    {
                        result = result + iNum.ToString() + "行目-" + arrTitle[13] + ErrMsg7 + "\n";
                        continue;
                    }

                    //-------------------
                    // Edit ItemData Set
                    //-------------------
                    CDataBase.ItemDB.No[edix] = CDataBase.imItem.No;
                    // Only a row that passed every check reaches this copy from imItem into slot
                    // edix. A result code not handled above, such as 2 from the name step, counts
                    // as passing. An edix beyond the array length throws.
                    CDataBase.ItemDB.Nm[edix] = CDataBase.imItem.Nm;
                    CDataBase.ItemDB.sw[edix] = CDataBase.imItem.sw;
                    CDataBase.ItemDB.Prm[edix] = CDataBase.imItem.Prm;
                    CDataBase.ItemDB.SPD[edix] = CDataBase.imItem.SPD;
                    CDataBase.ItemDB.Zk1[edix] = CDataBase.imItem.Zk1;
                    CDataBase.ItemDB.Zk2[edix] = CDataBase.imItem.Zk2;
                    CDataBase.ItemDB.Zk3[edix] = CDataBase.imItem.Zk3;
                    CDataBase.ItemDB.Zk4[edix] = CDataBase.imItem.Zk4;
                    CDataBase.ItemDB.Tai[edix] = CDataBase.imItem.Tai;
                    CDataBase.ItemDB.Gol[edix] = CDataBase.imItem.Gol;
                    CDataBase.ItemDB.Cri[edix] = CDataBase.imItem.Cri;
                    CDataBase.ItemDB.Add[edix] = CDataBase.imItem.Add;

                }

                //------------------
                // モンスター処理
                //------------------
                if (optSW == 1)
                {
                    // Monster fields are converted with int.Parse and no range checks. A
                    // non-numeric or empty field throws FormatException, which ends the import
                    // before the report is printed.
                    CDataBase.MonsDB.No[edix] = int.Parse(items[1]);
                    CDataBase.MonsDB.Nm[edix] = items[2];
                    CDataBase.MonsDB.hp[edix] = int.Parse(items[3]);
                    // Pow is kept as text and is not parsed.
                    CDataBase.MonsDB.Pow[edix] = items[4];
                    CDataBase.MonsDB.Def[edix] = int.Parse(items[5]);
                    CDataBase.MonsDB.SPD[edix] = int.Parse(items[6]);
                    CDataBase.MonsDB.Za1[edix] = int.Parse(items[7]);
                    CDataBase.MonsDB.Za2[edix] = int.Parse(items[8]);
                    CDataBase.MonsDB.Za3[edix] = int.Parse(items[9]);
                    CDataBase.MonsDB.Za4[edix] = int.Parse(items[10]);
                    CDataBase.MonsDB.Zd1[edix] = int.Parse(items[11]);
                    CDataBase.MonsDB.Zd2[edix] = int.Parse(items[12]);
                    CDataBase.MonsDB.Zd3[edix] = int.Parse(items[13]);
                    CDataBase.MonsDB.Zd4[edix] = int.Parse(items[14]);
                    // Zd5 has no column in the edit CSV, so it is set to 0 here. Export also
                    // leaves it out, and CSV column 15 is read into Zd6.
                    CDataBase.MonsDB.Zd5[edix] = 0;
                    CDataBase.MonsDB.Zd6[edix] = int.Parse(items[15]);
                    CDataBase.MonsDB.Ac1[edix] = int.Parse(items[16]);
                    CDataBase.MonsDB.Ac2[edix] = int.Parse(items[17]);
                    CDataBase.MonsDB.Ac3[edix] = int.Parse(items[18]);
                    CDataBase.MonsDB.Exp[edix] = int.Parse(items[19]);
                    CDataBase.MonsDB.Gol[edix] = int.Parse(items[20]);
                    CDataBase.MonsDB.Dr1[edix] = int.Parse(items[21]);
                    CDataBase.MonsDB.Dr2[edix] = int.Parse(items[22]);
                    CDataBase.MonsDB.Dr3[edix] = int.Parse(items[23]);
                    CDataBase.MonsDB.Dr4[edix] = int.Parse(items[24]);
                    CDataBase.MonsDB.Dr5[edix] = int.Parse(items[25]);
                }
            }
            //---------------
            // Format Err?
            //---------------
            if (spw[0] == false)
            {
                // A line whose first field is none of the three keywords gets ErrMsg0 and is
                // otherwise ignored. For example, a blank line splits into one empty field.
                result = result + iNum.ToString() + "行目-" + ErrMsg0 + "\n";
            }

        }   //---- End While


        reader.Close();

        if (CDataBase.DebugSW == true)
        {
            if (optSW == 0)
            { print("- Debug Msg --- Edit_ItemData Import Complete!"); }

            if (optSW == 1)
            { print("- Debug Msg --- Edit_MonsterData Import Complete!"); }
        }

        // The report is printed even when it is empty, so a clean import logs an empty message.
        print(result);

    }
    //
    // アイテムデータ確認
    // iRslt = 0 (OK)
    //       = 1 ～ 99 (NG)
    //
    public static int importItemData_check()
    {
        // No check
        int iRslt = 0;

        // Validates the staged imItem. Returns 0 when every check passes; otherwise returns the
        // code of the first failing check, in this order: number 91, type switch 92, speed and
        // four element values 93–97, durability 98, price 99, critical class 88, other 89. The
        // item number must be 101 to 999, so both 100 and 1000 return 91.
        if (CDataBase.imItem.No >= 1000 || CDataBase.imItem.No <= 100)
        {
            return 91;
        }

        //------------------------
        // 文字列を24バイトで断片
        //------------------------
        string[] tmpN1 = CCommon.fGetByteSubstr(CDataBase.imItem.Nm, 24);

        // Element 1 of CCommon.fGetByteSubstr's result for a 24-byte limit replaces the staged
        // name. When element 0 is not "0", the result becomes 2. A later error code can still
        // override it; otherwise 2 is what the method returns.
        CDataBase.imItem.Nm = tmpN1[1];

        if (tmpN1[0] != "0")
        {
            iRslt = 2;
        }


        // 種別スイッチ
        int idx1 = 0;

        // Accepted type switches are 1–3, 7, 11–16 and 21–26. Any other value, such as 4, 10 or
        // 17, returns 92.
        if (CDataBase.imItem.sw == 7)
        { idx1 = 1; }

        if ((CDataBase.imItem.sw >= 1) && (CDataBase.imItem.sw <= 3))
        { idx1 = 1; }

        if ((CDataBase.imItem.sw >= 11) && (CDataBase.imItem.sw <= 16))
        { idx1 = 1; }

        if ((CDataBase.imItem.sw >= 21) && (CDataBase.imItem.sw <= 26))
        { idx1 = 1; }

        if (idx1 <= 0)
        {
            return 92;
        }

        // SPD

        if (CDataBase.imItem.SPD <= -100 || CDataBase.imItem.SPD >= 100)
        {
            // Speed and the four values checked after it accept -99 to 99; -100 and 100 both fail.
            return 93;
        }

        // ZK1

        if (CDataBase.imItem.Zk1 <= -100 || CDataBase.imItem.Zk1 >= 100)
        {
            return 94;
        }

        // ZK2

        if (CDataBase.imItem.Zk2 <= -100 || CDataBase.imItem.Zk2 >= 100)
        {
            return 95;
        }

        // ZK3

        if (CDataBase.imItem.Zk3 <= -100 || CDataBase.imItem.Zk3 >= 100)
        {
            return 96;
        }

        // ZK4

        if (CDataBase.imItem.Zk4 <= -100 || CDataBase.imItem.Zk4 >= 100)
        {
            return 97;
        }

        // Taikyu

        if (CDataBase.imItem.Tai <= 0 || CDataBase.imItem.Tai >= 100)
        {
            // Durability must be 1 to 99 and price 1 to 9999, so 0 fails both checks.
            return 98;
        }

        // Kakaku

        if (CDataBase.imItem.Gol <= 0 || CDataBase.imItem.Gol >= 10000)
        {
            return 99;
        }

        // Cri

        if (CDataBase.imItem.Cri <= -1 || CDataBase.imItem.Cri >= 4)
        {
            // Critical class and the last column each accept only 0 to 3.
            return 88;
        }

        // Add

        if (CDataBase.imItem.Add <= -1 || CDataBase.imItem.Add >= 4)
        {
            return 89;
        }

        // Returns 0 or 2 here, depending on the name step.
        return iRslt;
    }
    //
    // 編集データエクスポート
    //-----------------------------------
	// Edit_ItemData.csv
	// Edit_MonsterData.csv
	//-----------------------------------
	//
    public static void Edit_Data_Export()
    {
        // Rewrites both edit CSVs from the current ItemDB and MonsDB, replacing any existing files
        // (FileMode.Create). Each file starts with the title row, whose first field "comment"
        // makes the import skip it. One row follows for every array slot, in index order. Slots
        // with a number of 0 or less are written as nothing, so the import keeps them at the same
        // index.
        FileStream fsa = new FileStream(CDataBase.Path_DataFolder + "/Edit_ItemData.csv", FileMode.Create, FileAccess.Write);
        StreamWriter swa = new StreamWriter(fsa, Encoding.UTF8);
        string tmp1 = iItemT1 + iItemT2;

        swa.WriteLine(tmp1);

        for (int iX = 0; iX < CDataBase.ItemDB.No.Length; iX++)
        {
            if (CDataBase.ItemDB.No[iX] <= 0)
            { tmp1 = "nothing,"; }
            else
            { tmp1 = "data,"; }

            // Fields are joined without quoting, in title-row order. A name or parameter
            // containing a comma would shift the later columns when imported.
            tmp1 = tmp1 + CDataBase.ItemDB.No[iX].ToString() + ",";
            tmp1 = tmp1 + CDataBase.ItemDB.Nm[iX] + ",";
            tmp1 = tmp1 + CDataBase.ItemDB.sw[iX].ToString() + ",";
            tmp1 = tmp1 + CDataBase.ItemDB.Prm[iX] + ",";
            tmp1 = tmp1 + CDataBase.ItemDB.SPD[iX].ToString() + ",";
            tmp1 = tmp1 + CDataBase.ItemDB.Zk1[iX].ToString() + ",";
            tmp1 = tmp1 + CDataBase.ItemDB.Zk2[iX].ToString() + ",";
            tmp1 = tmp1 + CDataBase.ItemDB.Zk3[iX].ToString() + ",";
            tmp1 = tmp1 + CDataBase.ItemDB.Zk4[iX].ToString() + ",";
            tmp1 = tmp1 + CDataBase.ItemDB.Tai[iX].ToString() + ",";
            tmp1 = tmp1 + CDataBase.ItemDB.Gol[iX].ToString() + ",";
            tmp1 = tmp1 + CDataBase.ItemDB.Cri[iX].ToString() + ",";
            // The last field has no trailing comma, giving 14 fields that match import indexes 0
            // to 13.
            tmp1 = tmp1 + CDataBase.ItemDB.Add[iX].ToString();

            swa.WriteLine(tmp1);
        }
        // Closing the writer flushes it and closes fsa as well.
        swa.Close();

        //---------------------
        // Edit_MonsterData
        //---------------------
        fsa = new FileStream(CDataBase.Path_DataFolder + "/Edit_MonsterData.csv", FileMode.Create, FileAccess.Write);
        // The same variables are reused for the monster file, which follows the same layout.
        swa = new StreamWriter(fsa, Encoding.UTF8);
        tmp1 = iMonsT1 + iMonsT2 + iMonsT3 + iMonsT4;

        swa.WriteLine(tmp1);

        for (int iX = 0; iX < CDataBase.MonsDB.No.Length; iX++)
        {
            if (CDataBase.MonsDB.No[iX] <= 0)
            { tmp1 = "nothing,"; }
            else
            { tmp1 = "data,"; }

            tmp1 = tmp1 + CDataBase.MonsDB.No[iX].ToString() + ",";
            tmp1 = tmp1 + CDataBase.MonsDB.Nm[iX] + ",";
            tmp1 = tmp1 + CDataBase.MonsDB.hp[iX].ToString() + ",";
            tmp1 = tmp1 + CDataBase.MonsDB.Pow[iX] + ",";
            tmp1 = tmp1 + CDataBase.MonsDB.Def[iX].ToString() + ",";
            tmp1 = tmp1 + CDataBase.MonsDB.SPD[iX].ToString() + ",";
            tmp1 = tmp1 + CDataBase.MonsDB.Za1[iX].ToString() + ",";
            tmp1 = tmp1 + CDataBase.MonsDB.Za2[iX].ToString() + ",";
            tmp1 = tmp1 + CDataBase.MonsDB.Za3[iX].ToString() + ",";
            tmp1 = tmp1 + CDataBase.MonsDB.Za4[iX].ToString() + ",";
            tmp1 = tmp1 + CDataBase.MonsDB.Zd1[iX].ToString() + ",";
            tmp1 = tmp1 + CDataBase.MonsDB.Zd2[iX].ToString() + ",";
            tmp1 = tmp1 + CDataBase.MonsDB.Zd3[iX].ToString() + ",";
            tmp1 = tmp1 + CDataBase.MonsDB.Zd4[iX].ToString() + ",";
            // Zd5 is left out, so each row has 26 fields matching import indexes 0 to 25, and
            // column 15 is read back into Zd6.
            tmp1 = tmp1 + CDataBase.MonsDB.Zd6[iX].ToString() + ",";
            tmp1 = tmp1 + CDataBase.MonsDB.Ac1[iX].ToString() + ",";
            tmp1 = tmp1 + CDataBase.MonsDB.Ac2[iX].ToString() + ",";
            tmp1 = tmp1 + CDataBase.MonsDB.Ac3[iX].ToString() + ",";
            tmp1 = tmp1 + CDataBase.MonsDB.Exp[iX].ToString() + ",";
            tmp1 = tmp1 + CDataBase.MonsDB.Gol[iX].ToString() + ",";
            tmp1 = tmp1 + CDataBase.MonsDB.Dr1[iX].ToString() + ",";
            tmp1 = tmp1 + CDataBase.MonsDB.Dr2[iX].ToString() + ",";
            tmp1 = tmp1 + CDataBase.MonsDB.Dr3[iX].ToString() + ",";
            tmp1 = tmp1 + CDataBase.MonsDB.Dr4[iX].ToString() + ",";
            tmp1 = tmp1 + CDataBase.MonsDB.Dr5[iX].ToString();

            swa.WriteLine(tmp1);
        }
        swa.Close();
    }
    //
    // セーブ＆コンフィグデータ読み込み
    //--------------------------------------------
    // optSW = 0  セーブデータ
    //       = 1  コンフィグデータ
    //--------------------------------------------
    //
    public static void DataFileLoad(int optSW)
    {
        // Loads Save.dat (optSW 0) or Config.dat (optSW 1) into CDataBase, resolving the data
        // folder first if no path is set. A missing file is replaced by defaults, which are saved
        // at once. A file that ends early or fails its checksum sets a flag in tmp_Data_int (7 for
        // save, 8 for config), is reset to defaults and is rewritten.
        if (CDataBase.Path_DataFolder == "")
        { Get_DataFilePath(); }

        //-------------------------
        // 存在チェック
        //-------------------------
        string strPath = "";

        if (optSW == 0)
        {
            strPath = CDataBase.Path_DataFolder + "/Save.dat";
            if (!File.Exists(strPath))
            {
                if (CDataBase.DebugSW == true)
                { print("- Debug Msg --- SaveData  Not Found  >> Created New Data"); }

                // A missing save starts the player at level 1, so ExpDB must already be loaded.
                // The new state is written so the next load finds a file.
                Format_PcStatus(1);
                DataFileSave(0);
                return;
            }
        }

        if (optSW == 1)
        {
            strPath = CDataBase.Path_DataFolder + "/Config.dat";
            if (!File.Exists(strPath))
            {
                if (CDataBase.DebugSW == true)
                { print("- Debug Msg --- ConfigData Not Found  >> Created New Data"); }

                // Config defaults; the same values are used when the config file is broken.
                CDataBase.ConfigDB.BGM_Vol = 10;
                CDataBase.ConfigDB.SE_Vol = 30;
                CDataBase.Chk_ClearSW = 0;

                DataFileSave(1);
                return;
            }
        }

        //--------------------
        // ファイルオープン
        //--------------------
        FileStream strm = new FileStream(strPath, FileMode.Open, FileAccess.Read);
        BinaryReader sr = null;
        int tmpG = 0;
        int tmpH = 0;

        // leaveOpen is false, so closing sr also closes strm.
        sr = new BinaryReader(strm, Encoding.UTF8, false);
        strm.Seek(0, SeekOrigin.Begin);

        //----------------------
        // セーブデータ読み込み
        //----------------------
        if (optSW == 0)
        {
            try
            {
                // Fields must be read in exactly the order DataFileSave writes them. The checksum
                // adds a fixed weight plus the value for each field, with weights
                // 2,1,9,8,7,6,5,4,3,2,1 for the eleven stats. For example, Lvl 1 gives tmpG =
                // 0+2+1 = 3.
                CDataBase.PlayerDB.Lvl = sr.ReadInt32();
                tmpG = tmpG + 2 + CDataBase.PlayerDB.Lvl;
                CDataBase.PlayerDB.MHP = sr.ReadInt32();
                tmpG = tmpG + 1 + CDataBase.PlayerDB.MHP;
                CDataBase.PlayerDB.NHP = sr.ReadInt32();
                tmpG = tmpG + 9 + CDataBase.PlayerDB.NHP;
                CDataBase.PlayerDB.Pow = sr.ReadInt32();
                tmpG = tmpG + 8 + CDataBase.PlayerDB.Pow;
                CDataBase.PlayerDB.Def = sr.ReadInt32();
                tmpG = tmpG + 7 + CDataBase.PlayerDB.Def;
                CDataBase.PlayerDB.Nxt = sr.ReadInt32();
                tmpG = tmpG + 6 + CDataBase.PlayerDB.Nxt;
                CDataBase.PlayerDB.Exp = sr.ReadInt32();
                tmpG = tmpG + 5 + CDataBase.PlayerDB.Exp;
                CDataBase.PlayerDB.Gld = sr.ReadInt32();
                tmpG = tmpG + 4 + CDataBase.PlayerDB.Gld;
                CDataBase.PlayerDB.FLv = sr.ReadInt32();
                tmpG = tmpG + 3 + CDataBase.PlayerDB.FLv;
                CDataBase.PlayerDB.Pow_Add = sr.ReadInt32();
                tmpG = tmpG + 2 + CDataBase.PlayerDB.Pow_Add;

                CDataBase.PlayerDB.Def_Add = sr.ReadInt32();
                tmpG = tmpG + 1 + CDataBase.PlayerDB.Def_Add;

                // Poison and sleep states are not stored, so they are cleared on load.
                CDataBase.PlayerDB.PoisonSW = 0;
                CDataBase.PlayerDB.SleepSW = 0;
                // SvTime is read as a length-prefixed string and is not part of the checksum.
                CDataBase.PlayerDB.SvTime = sr.ReadString();

                // The inventory and drop loops run to the current array lengths. Changing those
                // lengths makes older save files read at the wrong offsets, which ends in a
                // checksum mismatch or reading past the end.
                for (int iX = 0; iX < CDataBase.InvenDB.ItemNo.Length; iX++)
                {
                    CDataBase.InvenDB.ItemNo[iX] = sr.ReadInt32();
                    // Each inventory pair adds 4 plus the item number and 3 plus the count. Each
                    // drop value below adds its raw value.
                    tmpG = tmpG + 4 + CDataBase.InvenDB.ItemNo[iX];

                    CDataBase.InvenDB.UseCnt[iX] = sr.ReadInt32();
                    tmpG = tmpG + 3 + CDataBase.InvenDB.UseCnt[iX];
                }

                for (int iX = 0; iX < CDataBase.DropDB.dMNo.Length; iX++)
                {
                    CDataBase.DropDB.dMNo[iX] = sr.ReadInt32();
                    tmpG = tmpG + CDataBase.DropDB.dMNo[iX];

                    CDataBase.DropDB.dDr1[iX] = sr.ReadInt32();
                    tmpG = tmpG + CDataBase.DropDB.dDr1[iX];
                    CDataBase.DropDB.dDr2[iX] = sr.ReadInt32();
                    tmpG = tmpG + CDataBase.DropDB.dDr2[iX];
                    CDataBase.DropDB.dDr3[iX] = sr.ReadInt32();
                    tmpG = tmpG + CDataBase.DropDB.dDr3[iX];
                    CDataBase.DropDB.dDr4[iX] = sr.ReadInt32();
                    tmpG = tmpG + CDataBase.DropDB.dDr4[iX];
                    CDataBase.DropDB.dDr5[iX] = sr.ReadInt32();
                    tmpG = tmpG + CDataBase.DropDB.dDr5[iX];
                }

                // The last int32 in the file is the stored checksum.
                tmpH = sr.ReadInt32();
            }
            catch (Exception)
            {
                // Reading past the end of a short file throws, which lands here. The whole player
                // state is then reset and saved over the file.
                sr.Close();

                if (CDataBase.DebugSW == true)
                { print("- Debug Msg --- PCStatus Data Broken..."); }

                // Index 7 is set to 1 only when save data is broken.
                CDataBase.tmp_Data_int[7] = 1;

                Format_PcStatus(1);
                DataFileSave(0);

                return;
            }

            // Both sides sum with the same int arithmetic, so any difference means a value in the
            // file differs from what was written.
            if (tmpH != tmpG)
            {
                sr.Close();

                if (CDataBase.DebugSW == true)
                { print("- Debug Msg --- PCStatus Data Broken..."); }

                CDataBase.tmp_Data_int[7] = 1;

                Format_PcStatus(1);
                DataFileSave(0);

                return;
            }


            if (CDataBase.DebugSW == true)
            { print("- Debug Msg --- PCStatus Data Loaded"); }
        }

        //-------------------------
        // コンフィグデータ読み込み
        //-------------------------
        if (optSW == 1)
        {
            // Chk_Platform is set to 0 on every config load that gets this far.
            CDataBase.Chk_Platform = 0;

            try
            {
                // The config checksum is (123+BGM + 345+SE + 678+Clear) mod 97. The defaults 10,
                // 30 and 0 give 1186, and 1186 % 97 = 22.
                CDataBase.ConfigDB.BGM_Vol = sr.ReadInt32();
                tmpG = tmpG + 123 + CDataBase.ConfigDB.BGM_Vol;

                CDataBase.ConfigDB.SE_Vol = sr.ReadInt32();
                tmpG = tmpG + 345 + CDataBase.ConfigDB.SE_Vol;

                CDataBase.Chk_ClearSW = sr.ReadInt32();
                tmpG = tmpG + 678 + CDataBase.Chk_ClearSW;

                tmpH = sr.ReadInt32();
                // Only the computed sum is reduced mod 97 here, because the stored value was
                // already reduced when it was written.
                tmpG = tmpG % 97;

            }
            catch (Exception)
            {
                sr.Close();

                if (CDataBase.DebugSW == true)
                { print("- Debug Msg --- Config Data Broken..."); }

                CDataBase.tmp_Data_int[8] = 1;

                CDataBase.ConfigDB.BGM_Vol = 10;
                CDataBase.ConfigDB.SE_Vol = 30;
                CDataBase.Chk_ClearSW = 0;

                DataFileSave(1);

                return;
            }

            if (tmpH != tmpG)
            {
                sr.Close();

                if (CDataBase.DebugSW == true)
                { print("- Debug Msg --- Config Data Broken..."); }

                CDataBase.tmp_Data_int[8] = 1;

                CDataBase.ConfigDB.BGM_Vol = 10;
                CDataBase.ConfigDB.SE_Vol = 30;
                CDataBase.Chk_ClearSW = 0;

                DataFileSave(1);

                return;
            }
        }

        // Success path; closing the reader also closes strm.
        sr.Close();
        return;
    }
    //
    // セーブ＆コンフィグデータ書き込み
    //--------------------------------------------
    // optSW = 0  セーブデータ
    //       = 1  コンフィグデータ
    //--------------------------------------------
    //
    public static void DataFileSave(int optSW)
    {
        // Writes Save.dat (optSW 0) or Config.dat (optSW 1), replacing the file, in the layout
        // DataFileLoad reads. The fields come first, then a trailing int32 checksum that is built
        // up as the fields are written.
        if (CDataBase.Path_DataFolder == "")
        { Get_DataFilePath(); }

        if (optSW == 0)
        {
            BinaryWriter bw = new BinaryWriter(new FileStream(CDataBase.Path_DataFolder + "/Save.dat", FileMode.Create, FileAccess.Write), Encoding.UTF8, false);
            // The time is stored in SvTime before writing, so memory and file agree.
            // Zenkai_SaveTime reads this string back later.
            string strTime1 = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
            int tmpG = 0;

            CDataBase.PlayerDB.SvTime = strTime1;

            // Order and weights must match DataFileLoad field for field, or every later load will
            // fail its checksum.
            bw.Write(CDataBase.PlayerDB.Lvl);
            tmpG = tmpG + 2 + CDataBase.PlayerDB.Lvl;
            bw.Write(CDataBase.PlayerDB.MHP);
            tmpG = tmpG + 1 + CDataBase.PlayerDB.MHP;
            bw.Write(CDataBase.PlayerDB.NHP);
            tmpG = tmpG + 9 + CDataBase.PlayerDB.NHP;
            bw.Write(CDataBase.PlayerDB.Pow);
            tmpG = tmpG + 8 + CDataBase.PlayerDB.Pow;
            bw.Write(CDataBase.PlayerDB.Def);
            tmpG = tmpG + 7 + CDataBase.PlayerDB.Def;
            bw.Write(CDataBase.PlayerDB.Nxt);
            tmpG = tmpG + 6 + CDataBase.PlayerDB.Nxt;
            bw.Write(CDataBase.PlayerDB.Exp);
            tmpG = tmpG + 5 + CDataBase.PlayerDB.Exp;
            bw.Write(CDataBase.PlayerDB.Gld);
            tmpG = tmpG + 4 + CDataBase.PlayerDB.Gld;
            bw.Write(CDataBase.PlayerDB.FLv);
            tmpG = tmpG + 3 + CDataBase.PlayerDB.FLv;
            bw.Write(CDataBase.PlayerDB.Pow_Add);
            tmpG = tmpG + 2 + CDataBase.PlayerDB.Pow_Add;
            bw.Write(CDataBase.PlayerDB.Def_Add);
            tmpG = tmpG + 1 + CDataBase.PlayerDB.Def_Add;
            // BinaryWriter writes the string with a length prefix. It comes after exactly eleven
            // int32 values (44 bytes), an offset Zenkai_SaveTime depends on.
            bw.Write(CDataBase.PlayerDB.SvTime);

            for (int iX = 0; iX < CDataBase.InvenDB.ItemNo.Length; iX++)
            {
                bw.Write(CDataBase.InvenDB.ItemNo[iX]);
                tmpG = tmpG + 4 + CDataBase.InvenDB.ItemNo[iX];

                bw.Write(CDataBase.InvenDB.UseCnt[iX]);
                tmpG = tmpG + 3 + CDataBase.InvenDB.UseCnt[iX];
            }

            for (int iX = 0; iX < CDataBase.DropDB.dMNo.Length; iX++)
            {
                bw.Write(CDataBase.DropDB.dMNo[iX]);
                tmpG = tmpG + CDataBase.DropDB.dMNo[iX];

                bw.Write(CDataBase.DropDB.dDr1[iX]);
                tmpG = tmpG + CDataBase.DropDB.dDr1[iX];
                bw.Write(CDataBase.DropDB.dDr2[iX]);
                tmpG = tmpG + CDataBase.DropDB.dDr2[iX];
                bw.Write(CDataBase.DropDB.dDr3[iX]);
                tmpG = tmpG + CDataBase.DropDB.dDr3[iX];
                bw.Write(CDataBase.DropDB.dDr4[iX]);
                tmpG = tmpG + CDataBase.DropDB.dDr4[iX];
                bw.Write(CDataBase.DropDB.dDr5[iX]);
                tmpG = tmpG + CDataBase.DropDB.dDr5[iX];
            }

            if (CDataBase.DebugSW == true)
            { print("- Debug Msg --- SaveData  >> SaveTime : " + strTime1); }

            // The checksum is written last, after all data, where the loader expects it.
            bw.Write(tmpG);
            bw.Close();
        }


        if (optSW == 1)
        {
            // Only int32 values go into this file, so the writer's default encoding has no effect.
            BinaryWriter bw2 = new BinaryWriter(new FileStream(CDataBase.Path_DataFolder + "/Config.dat", FileMode.Create, FileAccess.Write));
            int tmpG = 0;

            bw2.Write(CDataBase.ConfigDB.BGM_Vol);
            tmpG = tmpG + 123 + CDataBase.ConfigDB.BGM_Vol;
            bw2.Write(CDataBase.ConfigDB.SE_Vol);
            tmpG = tmpG + 345 + CDataBase.ConfigDB.SE_Vol;
            bw2.Write(CDataBase.Chk_ClearSW);
            tmpG = tmpG + 678 + CDataBase.Chk_ClearSW;
            // The stored value is already reduced mod 97; the loader compares it with its own
            // reduced sum.
            bw2.Write(tmpG % 97);

            bw2.Close();

            if (CDataBase.DebugSW == true)
            { print("- Debug Msg --- ConfigData Save!"); }
        }

    }
    //
    // データファイル存在判定
    //--------------------------------------------
    // optSW = 0  セーブデータ
    //       = 1  コンフィグデータ
    //       = 10  Edit_Itemデータ
    //       = 11  Edit_Monsterデータ
    //--------------------------------------------
    //
    public static int DataFileSonzai(int optSW)
    {
        // Returns 1 when the selected file exists and 0 otherwise. Values of optSW other than 0,
        // 1, 10 and 11 leave the path empty, and File.Exists is false for an empty path, so they
        // return 0. Unlike load and save, this method does not resolve an empty Path_DataFolder
        // first.
        int Rslt = 0;
        string strPath = "";

        if (optSW == 0)
        {
            strPath = CDataBase.Path_DataFolder + "/Save.dat";
        }

        if (optSW == 1)
        {
            strPath = CDataBase.Path_DataFolder + "/Config.dat";
        }

        if (optSW == 10)
        {
            strPath = CDataBase.Path_DataFolder + "/Edit_ItemData.csv";
        }

        if (optSW == 11)
        {
            strPath = CDataBase.Path_DataFolder + "/Edit_MonsterData.csv";
        }

        if (File.Exists(strPath))
        {
            Rslt = 1;
        }

        return Rslt;
    }
    //
    // ユーザデータパス取得＆確保
    //
    public static void Get_DataFilePath()
    {
        int iAP = Application.dataPath.Length - 7;
        string iAZ = Application.dataPath.Substring(0, iAP) + "/UserData";

        // UserData is placed beside the folder that Application.dataPath points to, found by
        // taking its parent directory. For example, ".../Game/Game_Data" gives
        // ".../Game/UserData".
        iAZ = Application.dataPath;
        iAZ = Path.GetDirectoryName(iAZ);
        iAZ = iAZ + "/UserData";

        // The folder is created on first use. CreateDirectory also creates any missing parent
        // folders.
        if (!Directory.Exists(iAZ))
        {
            Directory.CreateDirectory(iAZ);

            if (CDataBase.DebugSW == true)
            { print("- Debug Msg --- UserData : Not Found  >> Created New Folder"); }
        }

        if (CDataBase.DebugSW == true)
        { print("- Debug Msg --- UserData Folder path :" + iAZ); }

        // The path is stored last, so Path_DataFolder is only set once the folder exists.
        CDataBase.Path_DataFolder = iAZ;
    }
    //
    // 前回セーブデータを日時返す
    //
    public static string Zenkai_SaveTime()
    {

        // Returns the last save's timestamp string without loading the save, or "" when Save.dat
        // does not exist. The data folder path is used as it stands.
        string strPath1 = CDataBase.Path_DataFolder + "/Save.dat";
        string tmp1 = "";

        if (File.Exists(strPath1) == false)
        {
            return tmp1;
        }

        using FileStream strm1 = new FileStream(strPath1, FileMode.Open, FileAccess.Read);
        BinaryReader sr1 = null;

        sr1 = new BinaryReader(strm1);
        // Skips the eleven int32 values (44 bytes) that DataFileSave writes first, landing on the
        // length-prefixed SvTime string. Adding or removing an int field before SvTime changes
        // this offset.
        strm1.Seek(sizeof(int) * 11, SeekOrigin.Begin);

        // The saved format contains no comma, so element 0 is the whole stored string.
        string[] tmpA1 = sr1.ReadString().Split(',');

        sr1.Close();

        tmp1 = tmpA1[0];

        return tmp1;
    }

    //
    // データリセット
    //-----------------------------------------------
    // optLv   Level of Begin 1 - 50
    //-----------------------------------------------
    //
    public static void Format_PcStatus(int optLv)
    {
        // Finds the ExpDB row whose level equals optLv. If no row matches, IndexOf returns -1 and
        // the next array read throws, so ExpDB must already hold that level.
        int wkMap = System.Array.IndexOf(CDataBase.ExpDB.Lvl, optLv);

        CDataBase.PlayerDB.Lvl = optLv;
        CDataBase.PlayerDB.MHP = CDataBase.ExpDB.MHP[wkMap];
        // HP starts full, at the level's maximum.
        CDataBase.PlayerDB.NHP = CDataBase.ExpDB.MHP[wkMap];
        CDataBase.PlayerDB.Pow = CDataBase.ExpDB.Pow[wkMap];
        CDataBase.PlayerDB.Def = CDataBase.ExpDB.Def[wkMap];
        CDataBase.PlayerDB.Nxt = CDataBase.ExpDB.Nxt[wkMap];
        CDataBase.PlayerDB.Exp = 0;
        // New state starts with no experience and 100 gold.
        CDataBase.PlayerDB.Gld = 100;

        CDataBase.PlayerDB.FLv = 1;
        CDataBase.PlayerDB.PoisonSW = 0;
        CDataBase.PlayerDB.SleepSW = 0;
        CDataBase.PlayerDB.Pow_Add = 0;
        CDataBase.PlayerDB.Def_Add = 0;
        CDataBase.PlayerDB.GameOverSW = 0;

        for (int iX = 0; iX < CDataBase.InvenDB.ItemNo.Length; iX++)
        {
            CDataBase.InvenDB.ItemNo[iX] = 0;
            CDataBase.InvenDB.UseCnt[iX] = 0;

            // Slot 0 gets item 101 with 10 uses; every other slot is left empty.
            if (iX == 0)
            {
                CDataBase.InvenDB.ItemNo[iX] = 101;
                CDataBase.InvenDB.UseCnt[iX] = 10;
            }
        }

        for (int iX = 0; iX < CDataBase.DropDB.dMNo.Length; iX++)
        {

            // DropDB rows take monster numbers index by index from MonsDB, so MonsDB must be
            // loaded and at least as long as DropDB. All drop counters restart at 0.
            CDataBase.DropDB.dMNo[iX] = CDataBase.MonsDB.No[iX];
            CDataBase.DropDB.dDr1[iX] = 0;
            CDataBase.DropDB.dDr2[iX] = 0;
            CDataBase.DropDB.dDr3[iX] = 0;
            CDataBase.DropDB.dDr4[iX] = 0;
            CDataBase.DropDB.dDr5[iX] = 0;
        }    
    }
    //
    // 表示色変更関係
    //
    //--------------
    // Start()時
    //--------------
    public static void ColorUpd_DisplayObjectSet()
    {
        // Collects every active object tagged UI_Frm, then every one tagged UI_Txt, into UpdOBJ
        // starting at slot 0. More objects than slots throws IndexOutOfRangeException. Slots past
        // the found count keep whatever they held before.
        int iEdit = 0;

        GameObject[] objs = GameObject.FindGameObjectsWithTag("UI_Frm");
        GameObject[] objs2 = GameObject.FindGameObjectsWithTag("UI_Txt");

        for (int iX = 0; iX < objs.Length; iX++)
        {
            CDataBase.ClrUpdDB.UpdOBJ[iEdit] = objs[iX];
            iEdit++;
        }

        for (int iX = 0; iX < objs2.Length; iX++)
        {
            CDataBase.ClrUpdDB.UpdOBJ[iEdit] = objs2[iX];
            iEdit++;
        }

        // Palette of white, yellow and orange, indexed 0 to 2. ColorUpd_Display uses index 0 for
        // HP above the warning level, 1 for HP from 1 up to it, and 2 for HP of 0 or less.
        CDataBase.ClrUpdDB.TagClr[0] = new Color32(255, 255, 255, 255);
        CDataBase.ClrUpdDB.TagClr[1] = new Color32(255, 255, 0, 255);
        CDataBase.ClrUpdDB.TagClr[2] = new Color32(255, 165, 0, 255);

        if (CDataBase.DebugSW == true)
        { print("- Debug Msg --- Color Update Object Set / Set Count :" + iEdit.ToString() + " / Table Cound :" + CDataBase.ClrUpdDB.UpdOBJ.Length.ToString()); }
    }
    //
    //  表示色変更
    //
    public static void ColorUpd_Display()
    {
        // Stays -1 when no recolor is needed.
        int idx1 = -1;
        // The warning level is 20% of max HP, truncated. For MHP 57: 11.4 becomes 11, so NHP of 12
        // or more is white, 1 to 11 is yellow, and 0 or below is orange.
        int iWrn = (int)(CDataBase.PlayerDB.MHP * 0.20);

        // Unity treats a destroyed object as false here, so the list is collected again after slot
        // 0's object is gone, for example after a scene change.
        if (!CDataBase.ClrUpdDB.UpdOBJ[0])
        {
            ColorUpd_DisplayObjectSet();
        }

        // The first object's SpriteRenderer color stands for the current color of all objects, so
        // that object must have a SpriteRenderer.
        Color32 clr1 = (Color32)CDataBase.ClrUpdDB.UpdOBJ[0].GetComponent<SpriteRenderer>().color;

        if (CDataBase.PlayerDB.NHP > iWrn)
        {
            // A recolor happens only when the current RGB differs from the target; alpha is
            // ignored. Repeated calls with an unchanged HP band therefore do nothing.
            if (clr1.r != CDataBase.ClrUpdDB.TagClr[0].r) { idx1 = 0; }
            if (clr1.g != CDataBase.ClrUpdDB.TagClr[0].g) { idx1 = 0; }
            if (clr1.b != CDataBase.ClrUpdDB.TagClr[0].b) { idx1 = 0; }
        }
        else if (CDataBase.PlayerDB.NHP <= iWrn && CDataBase.PlayerDB.NHP >= 1)
        {
            if (clr1.r != CDataBase.ClrUpdDB.TagClr[1].r) { idx1 = 1; }
            if (clr1.g != CDataBase.ClrUpdDB.TagClr[1].g) { idx1 = 1; }
            if (clr1.b != CDataBase.ClrUpdDB.TagClr[1].b) { idx1 = 1; }
        }
        else if (CDataBase.PlayerDB.NHP <= 0)
        {
            if (clr1.r != CDataBase.ClrUpdDB.TagClr[2].r) { idx1 = 2; }
            if (clr1.g != CDataBase.ClrUpdDB.TagClr[2].g) { idx1 = 2; }
            if (clr1.b != CDataBase.ClrUpdDB.TagClr[2].b) { idx1 = 2; }
        }

        if (idx1 >= 0)
        {
            // Every non-null slot gets the chosen color through CCommon.ObjectUPDColor. Unity's
            // null comparison also skips slots whose objects were destroyed.
            for (int ix = 0; ix < CDataBase.ClrUpdDB.UpdOBJ.Length; ix++)
            {
                if (CDataBase.ClrUpdDB.UpdOBJ[ix] != null)
                {
                    CCommon.ObjectUPDColor(CDataBase.ClrUpdDB.UpdOBJ[ix], 26, CDataBase.ClrUpdDB.TagClr[idx1]);
                }
            }
        }
    }
    //
    // DB Load
    //
    public static void DB_Data_Load()
    {
        // Fills ItemDB, MonsDB, EncounterDB and ExpDB from the TextAssets Data_Item, Data_Monster,
        // Data_Encounter and Data_Exp under Resources/DataArea. Each line is one row with no title
        // row and no marker column, stored at the next index from 0. A blank or non-numeric line
        // throws FormatException, and more lines than array slots throw IndexOutOfRangeException.
        StringReader reader;
        string[] Fields = null;
        int iCnt = 0;

        //------------------
        // Item
        //------------------
        reader = new StringReader(((TextAsset)Resources.Load("DataArea/Data_Item")).text);

        while (reader.Peek() != -1)
        {
            Fields = reader.ReadLine().Split(',');
            //-------------
            // 指定フォーマット、ここから
            //-------------
            CDataBase.ItemDB.No[iCnt] = int.Parse(Fields[0]);
            CDataBase.ItemDB.Nm[iCnt] = Fields[1];
            CDataBase.ItemDB.sw[iCnt] = int.Parse(Fields[2]);
            CDataBase.ItemDB.Prm[iCnt] = Fields[3];
            CDataBase.ItemDB.SPD[iCnt] = int.Parse(Fields[4]);
            CDataBase.ItemDB.Zk1[iCnt] = int.Parse(Fields[5]);
            CDataBase.ItemDB.Zk2[iCnt] = int.Parse(Fields[6]);
            CDataBase.ItemDB.Zk3[iCnt] = int.Parse(Fields[7]);
            CDataBase.ItemDB.Zk4[iCnt] = int.Parse(Fields[8]);
            CDataBase.ItemDB.Tai[iCnt] = int.Parse(Fields[9]);
            CDataBase.ItemDB.Gol[iCnt] = int.Parse(Fields[10]);
            CDataBase.ItemDB.Cri[iCnt] = int.Parse(Fields[11]);
            CDataBase.ItemDB.Add[iCnt] = int.Parse(Fields[12]);

            iCnt++;
        }

        //------------------
        // Monster
        //------------------
        reader = new StringReader(((TextAsset)Resources.Load("DataArea/Data_Monster")).text);

        iCnt = 0;

        while (reader.Peek() != -1)
        {
            Fields = reader.ReadLine().Split(',');

            // Built-in monster rows carry Zd5 at field 14, so Zd6 and every later field sit one
            // index further along than Zd5's absence would suggest.
            CDataBase.MonsDB.No[iCnt] = int.Parse(Fields[0]);
            CDataBase.MonsDB.Nm[iCnt] = Fields[1];
            CDataBase.MonsDB.hp[iCnt] = int.Parse(Fields[2]);
            CDataBase.MonsDB.Pow[iCnt] = Fields[3];
            CDataBase.MonsDB.Def[iCnt] = int.Parse(Fields[4]);
            CDataBase.MonsDB.SPD[iCnt] = int.Parse(Fields[5]);
            CDataBase.MonsDB.Za1[iCnt] = int.Parse(Fields[6]);
            CDataBase.MonsDB.Za2[iCnt] = int.Parse(Fields[7]);
            CDataBase.MonsDB.Za3[iCnt] = int.Parse(Fields[8]);
            CDataBase.MonsDB.Za4[iCnt] = int.Parse(Fields[9]);

            CDataBase.MonsDB.Zd1[iCnt] = int.Parse(Fields[10]);
            CDataBase.MonsDB.Zd2[iCnt] = int.Parse(Fields[11]);
            CDataBase.MonsDB.Zd3[iCnt] = int.Parse(Fields[12]);
            CDataBase.MonsDB.Zd4[iCnt] = int.Parse(Fields[13]);
            CDataBase.MonsDB.Zd5[iCnt] = int.Parse(Fields[14]);
            CDataBase.MonsDB.Zd6[iCnt] = int.Parse(Fields[15]);

            CDataBase.MonsDB.Ac1[iCnt] = int.Parse(Fields[16]);
            CDataBase.MonsDB.Ac2[iCnt] = int.Parse(Fields[17]);
            CDataBase.MonsDB.Ac3[iCnt] = int.Parse(Fields[18]);
            CDataBase.MonsDB.Exp[iCnt] = int.Parse(Fields[19]);
            CDataBase.MonsDB.Gol[iCnt] = int.Parse(Fields[20]);
            CDataBase.MonsDB.Dr1[iCnt] = int.Parse(Fields[21]);
            CDataBase.MonsDB.Dr2[iCnt] = int.Parse(Fields[22]);
            CDataBase.MonsDB.Dr3[iCnt] = int.Parse(Fields[23]);
            CDataBase.MonsDB.Dr4[iCnt] = int.Parse(Fields[24]);
            CDataBase.MonsDB.Dr5[iCnt] = int.Parse(Fields[25]);

            iCnt++;
        }

        //------------------
        // Encounter
        //------------------
        reader = new StringReader(((TextAsset)Resources.Load("DataArea/Data_Encounter")).text);

        iCnt = 0;

        while (reader.Peek() != -1)
        {
            Fields = reader.ReadLine().Split(',');

            // Each encounter row holds four integers.
            CDataBase.EncounterDB.Lv[iCnt] = int.Parse(Fields[0]);
            CDataBase.EncounterDB.Ct[iCnt] = int.Parse(Fields[1]);
            CDataBase.EncounterDB.MonMn[iCnt] = int.Parse(Fields[2]);
            CDataBase.EncounterDB.MonMx[iCnt] = int.Parse(Fields[3]);

            iCnt++;
        }

        //------------------
        // ExpDB
        //------------------
        reader = new StringReader(((TextAsset)Resources.Load("DataArea/Data_Exp")).text);

        iCnt = 0;

        while (reader.Peek() != -1)
        {
            Fields = reader.ReadLine().Split(',');

            // ExpDB.Lvl is what Format_PcStatus later searches for a starting level.
            CDataBase.ExpDB.Lvl[iCnt] = int.Parse(Fields[0]);
            CDataBase.ExpDB.Nxt[iCnt] = int.Parse(Fields[1]);
            CDataBase.ExpDB.MHP[iCnt] = int.Parse(Fields[2]);
            CDataBase.ExpDB.Pow[iCnt] = int.Parse(Fields[3]);
            CDataBase.ExpDB.Def[iCnt] = int.Parse(Fields[4]);

            iCnt++;
        }


    }
    //
    // DB Init.
    //
    public static void DB_Data_Format()
    {
        // Replaces each table's arrays with new ones of the same length, so numbers become 0 and
        // earlier data is discarded. Lengths come from the existing No, Lv and Lvl arrays, which
        // must already be allocated. Also sets the field names in slots 0 to 4.
        int iMaxX = 0;

        //------------------
        // ItemDB
        //------------------
        iMaxX = CDataBase.ItemDB.No.Length;

        CDataBase.ItemDB.No = new int[iMaxX];
        CDataBase.ItemDB.Nm = new string[iMaxX];
        CDataBase.ItemDB.sw = new int[iMaxX];
        CDataBase.ItemDB.SPD = new int[iMaxX];
        CDataBase.ItemDB.Zk1 = new int[iMaxX];
        CDataBase.ItemDB.Zk2 = new int[iMaxX];
        CDataBase.ItemDB.Zk3 = new int[iMaxX];
        CDataBase.ItemDB.Zk4 = new int[iMaxX];
        CDataBase.ItemDB.Tai = new int[iMaxX];
        CDataBase.ItemDB.Gol = new int[iMaxX];
        CDataBase.ItemDB.Cri = new int[iMaxX];
        CDataBase.ItemDB.Add = new int[iMaxX];

        for (int ix = 0; ix < iMaxX; ix++)
        {
            // Nm and Prm entries are set to "" so that later string use finds empty text rather
            // than null.
            CDataBase.ItemDB.Nm[ix] = "";
            CDataBase.ItemDB.Prm[ix] = "";
        }
        //------------------
        // MonsterDB
        //------------------
        iMaxX = CDataBase.MonsDB.No.Length;

        CDataBase.MonsDB.No = new int[iMaxX];
        CDataBase.MonsDB.Nm = new string[iMaxX];
        CDataBase.MonsDB.hp = new int[iMaxX];
        CDataBase.MonsDB.Pow = new string[iMaxX];
        CDataBase.MonsDB.Def = new int[iMaxX];
        CDataBase.MonsDB.SPD = new int[iMaxX];
        CDataBase.MonsDB.Za1 = new int[iMaxX];
        CDataBase.MonsDB.Za2 = new int[iMaxX];
        CDataBase.MonsDB.Za3 = new int[iMaxX];
        CDataBase.MonsDB.Za4 = new int[iMaxX];
        CDataBase.MonsDB.Zd1 = new int[iMaxX];
        CDataBase.MonsDB.Zd2 = new int[iMaxX];
        CDataBase.MonsDB.Zd3 = new int[iMaxX];
        CDataBase.MonsDB.Zd4 = new int[iMaxX];
        CDataBase.MonsDB.Zd5 = new int[iMaxX];
        CDataBase.MonsDB.Zd6 = new int[iMaxX];
        CDataBase.MonsDB.Ac1 = new int[iMaxX];
        CDataBase.MonsDB.Ac2 = new int[iMaxX];
        CDataBase.MonsDB.Ac3 = new int[iMaxX];
        CDataBase.MonsDB.Exp = new int[iMaxX];
        CDataBase.MonsDB.Gol = new int[iMaxX];
        CDataBase.MonsDB.Dr1 = new int[iMaxX];
        CDataBase.MonsDB.Dr2 = new int[iMaxX];
        CDataBase.MonsDB.Dr3 = new int[iMaxX];
        CDataBase.MonsDB.Dr4 = new int[iMaxX];
        CDataBase.MonsDB.Dr5 = new int[iMaxX];

        for (int ix = 0; ix < iMaxX; ix++)
        {
            // Monster names and the text Pow column start as "" for the same reason.
            CDataBase.MonsDB.Nm[ix] = "";
            CDataBase.MonsDB.Pow[ix] = "";
        }
        //------------------
        // Encounter
        //------------------
        iMaxX = CDataBase.EncounterDB.Lv.Length;

        CDataBase.EncounterDB.Lv = new int[iMaxX];
        CDataBase.EncounterDB.Ct = new int[iMaxX];
        CDataBase.EncounterDB.MonMn = new int[iMaxX];
        CDataBase.EncounterDB.MonMx = new int[iMaxX];
        //------------------
        // ExpDB
        //------------------
        iMaxX = CDataBase.ExpDB.Lvl.Length;

        CDataBase.ExpDB.Lvl = new int[iMaxX];
        CDataBase.ExpDB.Nxt = new int[iMaxX];
        CDataBase.ExpDB.MHP = new int[iMaxX];
        CDataBase.ExpDB.Pow = new int[iMaxX];
        CDataBase.ExpDB.Def = new int[iMaxX];
        //------------------
        // Field
        //------------------
        CDataBase.FieldDB.Nm[0] = "拠点の村";
        CDataBase.FieldDB.Nm[1] = "魔窟への道";
        CDataBase.FieldDB.Nm[2] = "魔窟浅層";
        CDataBase.FieldDB.Nm[3] = "魔窟深層";
        CDataBase.FieldDB.Nm[4] = "魔水晶宮";
    }

}   //--- classEnd!
