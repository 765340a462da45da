/*
 * Static helpers shared by game code. They reseed and draw from Unity's random generator, trim
 * text to a Shift_JIS byte budget, and roll or bound dice text of the form count D faces with an
 * optional + or - modifier. They also move a GameObject's rotation, alpha, colour or scale one
 * step per call toward a target. fParam rolls through CreRan, so its results follow the seed
 * SeedChange last set. The ObjectUPD methods keep no state: each reads the current value, steps
 * it, writes it back and returns 1 on reaching the target, so callers repeat the call until they
 * see 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Text;
using System;

public class CCommon : MonoBehaviour
{

    // 乱数シード値 0:フレームカウント＋秒＋分、１:西暦＋月＋日＋時、２:西暦＋月＋日＋時＋分＋秒
    public static void SeedChange( int optSW )
    {

        int IniLn = 0;  // 初期化値

        if ( optSW == 0 )
        {
            // Adding the frame count makes two calls in the same minute and second differ if
            // frames ran between them.
            IniLn = Time.frameCount;
            IniLn += System.DateTime.Now.Second;
            IniLn += System.DateTime.Now.Minute;

            UnityEngine.Random.InitState(IniLn);
        }
        if ( ( optSW == 1 ) || ( optSW == 2 ) )
        {
            int _y = System.DateTime.Now.Year;
            int _M = System.DateTime.Now.Month;
            int _d = System.DateTime.Now.Day;
            int _h = System.DateTime.Now.Hour;
            int _m = System.DateTime.Now.Minute;
            int _s = System.DateTime.Now.Second;

            // Summing fields lets different moments collide: month 2, day 1 and month 1, day 2
            // give the same _W1.
            int _W1 = _y + _M + _d + _h;
            int _W2 = _W1 + _m + _s;

            if ( optSW == 1 ) { UnityEngine.Random.InitState( _W1 ); }
            if ( optSW == 2 ) { UnityEngine.Random.InitState( _W2 ); }
        }
    }

    // -- 乱数発生 戻り値 整数 RMax( 最大値 ）RMin( 最小値）
    public static int CreRan(int RMin, int RMax)
    {

        // -- max が含まれないので+1

        RMax++;
        // For example, CreRan(1, 6) calls Range(1, 7) and so returns 1 to 6 inclusive.
        return UnityEngine.Random.Range(RMin, RMax);

    }
    // -- str文字列をShift_JIS文字コードのバイト数で切り詰める
    // -- return[0,str_result] 失敗時 0 str_result に 入力文字列
    // --        [1,str_result] 成功時 1 str_result に 切り詰めた文字列
    public static string[] fGetByteSubstr(string str, int byteCount)
    {

        string str_encode = "";
        Encoding ShiftJis = Encoding.GetEncoding("Shift_JIS");     // Shift_JISでのバイト数

        if (ShiftJis.GetByteCount(str) <= byteCount) {
            str_encode = "0";
            return new string[] { str_encode, str };
        }

        // Cutting at byteCount can split a two-byte character, whose lone first byte decodes as
        // one replacement character; decoding one byte more completes it.
        byte[] strBytes = ShiftJis.GetBytes(str);
        string str1 = ShiftJis.GetString(strBytes, 0, byteCount);
        string str2 = ShiftJis.GetString(strBytes, 0, byteCount + 1);

        // Equal lengths mean the extra byte finished a split character, so str1's last character
        // is the broken half and is dropped. With two full-width characters (4 bytes) and
        // byteCount 3, str1 and str2 both have length 2, so one character is returned. Unequal
        // lengths mean the cut fell on a character boundary.
        if (str1.Length == str2.Length) {
            str_encode = "1";
            return new string[] { str_encode, str1.Remove(str1.Length - 1) };
        }
        str_encode = "1";

        return new string[] { str_encode, str1 };
    }

    /// <summary>
    /// // -- ダイス計算
    /// fParam("1D3")// 1D3　に対して、XDダイス。X面の目を出し、＋ー値を加算する。
    /// return 整数 
    /// </summary>
    /// <param name="tPrm">tPrm = ダイス表現文字列</param>
    public static int fParam(string tPrm)
    {

        const string _LOG_NAME = "fParam:";

        int _Prm = 0;
        int _Dain = 0;
        int _Prm_Dainme = 0;
        int _Cal = 0;
        string _Prm_pl = "";
        string _Prm_Dainme_Char = "";

        // Only an upper-case D splits the text, so "1d3" stays whole, fails TryParse below and
        // yields 0.
        string[] _tmp_pos = tPrm.Split("D"[0]);

        // Text without a D is a plain number, clamped to -999..999; "1500" returns 999.
        if (_tmp_pos.Length <= 1)
        {
            if (!int.TryParse(_tmp_pos[0], out _Prm))
            {
                _Prm = 0;
            }
            if (_Prm >= 1000) { _Prm = 999; }
            if (_Prm <= -1000) { _Prm = -999; }
            return (_Prm);
        }

        // From here on, the count, faces and modifier must be integers, or int.Parse throws
        // FormatException.
        _Prm = int.Parse(_tmp_pos[0]);

        // Collects face digits up to the first + or -, then splits on that sign so _tmp_pos[1]
        // holds the modifier: "2D6-1" gives faces 6 and modifier 1. With no sign, _Prm_pl ends as
        // a digit and the modifier stays 0.
        for (int _i = 0; _i < _tmp_pos[1].Length; _i++)
        {
            _Prm_pl = _tmp_pos[1].Substring(_i, 1);
            if ((_Prm_pl == "+") || (_Prm_pl == "-"))
            {
                _tmp_pos = _tmp_pos[1].Split(_Prm_pl[0]);
                break;
            }
            _Prm_Dainme_Char += _Prm_pl;
        }

        _Prm_Dainme = int.Parse(_Prm_Dainme_Char);
        if ((_Prm_pl == "+") || (_Prm_pl == "-")) { _Dain = int.Parse(_tmp_pos[1]); }
        // The modifier is parsed without its sign, so a minus is applied here.
        if (_Prm_pl == "-") { _Dain *= -1; }

        // -- 抽出した値を計算
        for (int _i = 0; _i < _Prm; _i++)
        {
            // Each die rolls 1 to faces inclusive, so "2D6-1" yields 1 to 11. A count of 0 or less
            // rolls nothing and returns only the modifier.
            int _Dice = CreRan(1, _Prm_Dainme);

            _Cal += _Dice;

            if (CDataBase.DebugSW)
            {
                print(_LOG_NAME
                + _Prm_Dainme.ToString() + "面ダイス "
                + (_i + 1).ToString() + "個目 出目:" + _Dice.ToString());
            }
        }

        _Cal += _Dain;
        return (_Cal);

    }

    // -- tPrm : X = 数値データをint -- A{B x D + C} の形で返す 
    // int[] = fParam_min_max("1D3")// 1D3に対して、1,3で戻す
    // そこに+？を付けて値を返す
    public static int[] fParam_min_max(string tPrm)
    {

        int[] _mm;

        _mm = new int[2];

        int _Prm = 0;
        int _Dain = 0;
        int _Prm_Dainme = 0;
        int _Bonus = 0;
        string _Prm_pl = "";
        string _Prm_Dainme_Char = "";

        string[] _tmp_pos = tPrm.Split("D"[0]);

        // Text without a D returns {0, 0}, unlike fParam, which returns the plain number.
        if (_tmp_pos.Length <= 1)
        {
            return (_mm);
        }

        _Prm = int.Parse(_tmp_pos[0]);

        for (int _i = 0; _i < _tmp_pos[1].Length; _i++)
        {
            _Prm_pl = _tmp_pos[1].Substring(_i, 1);

            // -- +-を判定して表示しない
            if ((_Prm_pl == "+") || (_Prm_pl == "-"))
            {
                _tmp_pos = _tmp_pos[1].Split(_Prm_pl[0]);
                break;
            }
            _Prm_Dainme_Char += _Prm_pl;
        }

        _Prm_Dainme = int.Parse(_Prm_Dainme_Char);
        if ((_Prm_pl == "+") || (_Prm_pl == "-")) { _Dain = int.Parse(_tmp_pos[1]); }

        _Bonus = _Dain;
        if (_Prm_pl == "-") { _Bonus *= -1; }
        // The minimum has every die showing 1 and the maximum every top face, both shifted by the
        // signed modifier: "2D6-1" gives {1, 11}.
        _mm[0] = _Prm + _Bonus;
        _mm[1] = (_Prm * _Prm_Dainme) + _Bonus;

        return (_mm);
    }


    // -- ObjectUPDRotate -- 
    // ================================================================================
    // -- 戻り値 : 0 正常終了  1 MAX値に達したので終了
    // ================================================================================
    public static int ObjectUPDRotate(GameObject ObjUpd, int rotUPD, int rotMax, string XYZ)
    {
        Vector3 _tRoteAngles;
        int _IretVal = 0;
        int _tRote = 0;


        _tRoteAngles = ObjUpd.transform.localEulerAngles;

        // A zero step resets the world rotation to identity and returns 1 before any axis is read.
        if (rotUPD == 0)
        {
            ObjUpd.transform.rotation = Quaternion.Euler(Vector3.zero);
            return (1);
        }

        // -- X軸の角度を更新
        if ((XYZ == "X") || (XYZ == "x"))
        {
            // Unity reports Euler angles in 0 to 360 and a little off a whole number, so the angle
            // is rounded, and a negative step toward a rotMax below zero reads it 360 lower; e.g.
            // at 350 with a -10 step toward -90 the result is -20.
            _tRote = (int)Math.Round(_tRoteAngles.x);
            if ((rotUPD < 0) && (_tRote - 360 >= rotMax)) { _tRote -= 360; }
            _tRote += rotUPD;

            // Passing rotMax in the step's direction clamps to rotMax and returns 1: at 80 with
            // +15 toward 90 the angle becomes 90. A positive step compares the 0 to 360 reading
            // unchanged.
            if ((rotUPD > 0) && (rotMax < _tRote))
            {
                _tRote = rotMax;
                _IretVal = 1;
            }
            if ((rotUPD < 0) && (rotMax > _tRote))
            {
                _tRote = rotMax;
                _IretVal = 1;
            }
            _tRoteAngles.x = _tRote;
        }

        // -- Y軸の角度を更新
        if ((XYZ == "Y") || (XYZ == "y"))
        {
            // Y follows the same rounding, wrap and clamp rules as X.
            _tRote = (int)Math.Round(_tRoteAngles.y);
            if ((rotUPD < 0) && (_tRote - 360 >= rotMax)) { _tRote -= 360; }
            _tRote += rotUPD;

            if ((rotUPD > 0) && (rotMax < _tRote))
            {
                _tRote = rotMax;
                _IretVal = 1;
            }
            if ((rotUPD < 0) && (rotMax > _tRote))
            {
                _tRote = rotMax;
                _IretVal = 1;
            }
            _tRoteAngles.y = _tRote;
        }

        // -- Z軸の角度を更新
        if ((XYZ == "Z") || (XYZ == "z"))
        {
            // Z likewise. An XYZ value naming no axis writes the angles back unchanged and returns
            // 0.
            _tRote = (int)Math.Round(_tRoteAngles.z);
            if ((rotUPD < 0) && (_tRote - 360 >= rotMax)) { _tRote -= 360; }
            _tRote += rotUPD;

            if ((rotUPD > 0) && (rotMax < _tRote))
            {
                _tRote = rotMax;
                _IretVal = 1;
            }
            if ((rotUPD < 0) && (rotMax > _tRote))
            {
                _tRote = rotMax;
                _IretVal = 1;
            }
            _tRoteAngles.z = _tRote;
        }

        // Unity stores a value such as -20 as 340, which the wrap step turns back into -20 on the
        // next call.
        ObjUpd.transform.localEulerAngles = _tRoteAngles;

        return (_IretVal);

    }
    // -- ObjectUPDRotate -- 
    // ================================================================================


    // -- ObjectUPDalpha -- 
    // ================================================================================
    // -- 戻り値  0:処理中, 1:到達値に達した
    // -- ObjUPD 更新対象オブジェクト名　　alpUPD 変化値(変数） , alpMAX 到達値( 0～255の数値 )
    // ================================================================================
    public static int ObjectUPDalpha(GameObject ObjUPD, int alpUPD, int alpMAX)
    {
        Color32 _objClr = new Color32(255, 255, 255, 255);
        int _tCal = 0, _retVal = 0;

        // Type 2, the Renderer's material, is the default. Later matches override earlier ones, so
        // Image beats TextMeshProUGUI, which beats SpriteRenderer, which beats Text.
        int _ObjType = 2;    // 更新対象オブジェクトの検索結果保存

        // Textの場合
        if (ObjUPD.GetComponent<Text>()) { _ObjType = 0; }
        // Spriteの場合
        if (ObjUPD.GetComponent<SpriteRenderer>()) { _ObjType = 1; }
        // TextMeshProの場合
        if (ObjUPD.GetComponent<TextMeshProUGUI>()) { _ObjType = -1; }
        if (ObjUPD.GetComponent<Image>())
        {
            _ObjType = 3;
        }

        switch (_ObjType)
        {
            // TextMeshプロの場合、-1
            case -1:
                _objClr = ObjUPD.GetComponent<TextMeshProUGUI>().color;
                break;

            // Textの場合、0
            case 0:
                _objClr = ObjUPD.GetComponent<Text>().color;
                break;

            // Sprite2Dの場合、1
            case 1:
                _objClr = ObjUPD.GetComponent<SpriteRenderer>().color;
                break;

            // MeshRenderである3Dの場合、2
            case 2:
                // Here the object needs a Renderer, or GetComponent returns null and this line
                // throws. Renderer.material gives the object its own material instance.
                _objClr = ObjUPD.GetComponent<Renderer>().material.color;
                break;

            case 3:
                _objClr = ObjUPD.GetComponent<Image>().color;
                break;
        }

        // Alpha works in Color32's 0 to 255 range: 250 with +10 toward 255 gives 260, which is
        // clamped to 255 with return 1. A step of 0 never returns 1.
        _tCal = _objClr.a + alpUPD;

        // 0以上で、増加の場合　alpMAX値に達したら1回カウントして、終了
        // 0以上で、減少の場合　alpMAX値に達したら1回カウントして、終了
        if ((alpUPD > 0) && (_tCal >= alpMAX)) { _tCal = alpMAX; _retVal++; }

        if ((alpUPD < 0) && (_tCal <= alpMAX)) { _tCal = alpMAX; _retVal++; }

        // This clamp keeps the byte cast from wrapping. It runs after the target check, so an
        // alpMAX outside 0..255 still returns 1.
        if (_tCal <= 0) { _tCal = 0; }
        if (_tCal >= 255) { _tCal = 255; }

        _objClr.a = (byte)_tCal;

        switch (_ObjType)
        {
            case -1:
                ObjUPD.GetComponent<TextMeshProUGUI>().color = _objClr;
                break;

            case 0:
                ObjUPD.GetComponent<Text>().color = _objClr;
                break;

            case 1:
                ObjUPD.GetComponent<SpriteRenderer>().color = _objClr;
                break;

            case 2:
                ObjUPD.GetComponent<Renderer>().material.color = _objClr;
                break;
            case 3:
                ObjUPD.GetComponent<Image>().color = _objClr;
                break;
        }

        return (_retVal);

    }
    // -- ObjectUPDalpha -- 
    // ================================================================================


    // -- ObjectUPDColor  -- 
    // ================================================================================
    // -- ClrUPD > 0 減色方向に色を変化させる場合は　数値を加算せずに減算対応。
    // -- 戻り値 : 0 = 処理中  1 = 指定した色になった

    // 各量が最大値になったら終了して値を返す

    // -- ObjectUPDColor( 対象オブジェクト, int ClrUPD 更新量, Color32 ClrTag 目的色 )
    // ================================================================================
    public static int ObjectUPDColor(GameObject ObjUPD, int ClrUPD, Color32 ClrTag)
    {

        Color32 _objClr = new Color32(255, 255, 255, 255);
        int[] _Cur = new int[3];
        int[] _Dst = new int[3];
        int _colCnt = 0;


        // Component lookup uses the same precedence as ObjectUPDalpha.
        int _ObjType = 2;    // 更新対象オブジェクトの検索結果保存
        int _rVal = 0;

        // Textの場合
        if (ObjUPD.GetComponent<Text>()) { _ObjType = 0; }
        // Spriteの場合
        if (ObjUPD.GetComponent<SpriteRenderer>()) { _ObjType = 1; }
        // TextMeshProの場合
        if (ObjUPD.GetComponent<TextMeshProUGUI>()) { _ObjType = -1; }
        if (ObjUPD.GetComponent<Image>()) { _ObjType = 3; }

        // 色の変化量を + に変化
        if (ClrUPD < 0) { ClrUPD *= -1; }

        // A zero step returns 1 early only when DebugSW is on. Otherwise nothing moves, and 1
        // comes back only if the colour already matches.
        if ((ClrUPD == 0) && CDataBase.DebugSW)
        {
            print("- Check --- ObjectUPDColor 色変化量が無い"); return 1;
        }

        switch (_ObjType)
        {
            // TextMeshプロの場合、-1
            case -1:
                _objClr = ObjUPD.GetComponent<TextMeshProUGUI>().color;
                break;

            // Textの場合、0
            case 0:
                _objClr = ObjUPD.GetComponent<Text>().color;
                break;

            // Sprite2Dの場合、1
            case 1:
                _objClr = ObjUPD.GetComponent<SpriteRenderer>().color;
                break;

            // MeshRenderである3Dの場合、2
            case 2:
                _objClr = ObjUPD.GetComponent<Renderer>().material.color;
                break;

            case 3:
                _objClr = ObjUPD.GetComponent<Image>().color;
                break;
        }

        // Only red, green and blue are stepped; alpha is written back as read.
        _Cur[0] = _objClr.r;
        _Cur[1] = _objClr.g;
        _Cur[2] = _objClr.b;
        _Dst[0] = ClrTag.r;
        _Dst[1] = ClrTag.g;
        _Dst[2] = ClrTag.b;


        // Each channel moves one step toward its target without overshooting: red 200 toward 180
        // with step 15 gives 185, then 180 rather than 170. A channel clamped down now equals its
        // target, so the increase branch skips it.
        for (int _i = 0; _i < _Cur.Length; _i++)
        {
            // 現在の値が目的色の値よりも大きいなら減算
            if (_Cur[_i] > _Dst[_i])
            {
                _Cur[_i] -= ClrUPD;
                if (_Cur[_i] <= _Dst[_i]) { _Cur[_i] = _Dst[_i]; }
            }
            // 現在の値が目的色の値よりも小さいなら加算
            if (_Cur[_i] < _Dst[_i])
            {
                _Cur[_i] += ClrUPD;
                if (_Cur[_i] >= _Dst[_i]) { _Cur[_i] = _Dst[_i]; }
            }
            // 現在の値が目的色の値と一致したらカウントアップ
            if (_Cur[_i] == _Dst[_i]) { _colCnt++; }
        }

        _objClr.r = (byte)_Cur[0];
        _objClr.g = (byte)_Cur[1];
        _objClr.b = (byte)_Cur[2];

        switch (_ObjType)
        {
            case -1:
                ObjUPD.GetComponent<TextMeshProUGUI>().color = _objClr;
                break;

            case 0:
                ObjUPD.GetComponent<Text>().color = _objClr;
                break;

            case 1:
                ObjUPD.GetComponent<SpriteRenderer>().color = _objClr;
                break;

            case 2:
                ObjUPD.GetComponent<Renderer>().material.color = _objClr;
                break;
            case 3:
                ObjUPD.GetComponent<Image>().color = _objClr;
                break;
        }

        // Returns 1 only when all three channels match after this step.
        if (_colCnt >= 3) { _rVal = 1; }

        return (_rVal);
    }

    // -- ObjectUPDColor  -- 
    // ================================================================================



    // -- ObjectUPDscale -- 
    // ================================================================================
    // --- ObjectUPDscale( 対象オブジェクト, float sclUPDx X更新値, float sclMAXx X到達値, float sclUPDy Y更新値, float sclMAXy Y到達値 );
    // ================================================================================
    public static int ObjectUPDscale(GameObject ObjUPD, float sclUPDx, float sclMAXx, float sclUPDy, float sclMAXy)
    {
        // x Y軸の両方が対象
        // 0 x,y共に未処理
        // 1 x,y共に処理完了 
        Vector3 _objScl = ObjUPD.transform.localScale;
        // Only x and y move; z keeps its value. Each axis clamps at its target once reached: x at
        // 0.9 with +0.2 toward 1.0 becomes 1.0 and counts once.
        int _tCal = 0, _tCalC = 0;

        // -- １回に掛かる変化量を計算
        _objScl.x = _objScl.x + sclUPDx;
        // 増加変動でScaleがMaxを超えたら終了、
        if ((sclUPDx > 0) && (_objScl.x >= sclMAXx)) { _objScl.x = sclMAXx; _tCal += 1; }
        // 変動が減少の場合
        if ((sclUPDx < 0) && (_objScl.x <= sclMAXx)) { _objScl.x = sclMAXx; _tCal += 1; }


        // y
        _objScl.y = _objScl.y + sclUPDy;
        if ((sclUPDy > 0) && (_objScl.y >= sclMAXy)) { _objScl.y = sclMAXy; _tCal += 1; }
        // 変動が減少の場合
        if ((sclUPDy < 0) && (_objScl.y <= sclMAXy)) { _objScl.y = sclMAXy; _tCal += 1; }

        // Returns 1 only if both axes reached their targets in this same call, so a zero step on
        // either axis keeps the result at 0.
        if (_tCal >= 2) { _tCalC++; }

        ObjUPD.transform.localScale = _objScl;

        return (_tCalC);
    }
    // ================================================================================
}
