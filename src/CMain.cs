/*
 * Runs the whole game as one state machine keyed by the integer CtrlSW: negative values are the
 * logo, title and prologue, 1 to 98 are field movement, battle, village menus, save/load and
 * dialogs, and 101 to 110 are the ending. Start caches scene objects and the sibling script
 * components, loads data when no BGMKanri object exists yet, and enters state -60. Update then
 * reads the input actions each frame, lets flags in CDataBase force certain states, and runs the
 * block for the current state, which calls the other scripts to redraw text and play sounds.
 * Proc_Cursor turns stick and pad input into cursor moves with key repeat and makes the cursor
 * blink, and OP_and_ED_Proc runs the fade-driven opening and ending states. Overlay states store
 * the previous CtrlSW and texts in saveSW and saveTx and put them back when they close.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using TMPro;

public class CMain : MonoBehaviour
{
    /// <summary>
    /// Current scene state. It starts at -60 so that the first OP_and_ED_Proc call from Start shows
    /// the logo. Negative values belong to the opening, 101 and up to the ending, and the rest to
    /// the in-game blocks of Update.
    /// </summary>
    private int CtrlSW = -60;
    /// <summary>
    /// Texts saved while an overlay state is open: index 0 holds the STitleTMP text, 1 the HelpTMP
    /// text and 2 the MsgTMP text, written back when the overlay closes.
    /// </summary>
    private string[] saveTx = { "", "", "" };
    /// <summary>
    /// Frame counter shared by the logo wait in state -59 and the automatic page turn of the
    /// ending; each user resets it to 0 when its step ends.
    /// </summary>
    private int EnterCnt;
    /// <summary>
    /// Screen-size step cycled by the ScreenSize action, 0 to 3; 0 matches the 1280x720 window set
    /// in Start.
    /// </summary>
    private int scrSizeSW;
    /// <summary>
    /// CtrlSW to go back to when an overlay state (31, 35, 91 or 92) closes.
    /// </summary>
    private int saveSW;

    // SE,BGMの準備
    private GameObject BgmObj;
    private GameObject SeObj;
    private float BgmVolUpd;

    // Input_System の準備
    private InputAction act_Navigate;
    private InputAction act_EnterKey;
    private InputAction act_CancelKey;
    private InputAction act_DebugCnt;
    private InputAction act_ScreenSize;
    private InputAction act_UserEdit;

    // 選択メニューカーソルの準備
    private GameObject SelCursor;
    /// <summary>
    /// Running sums of stick deflection used for held-direction key repeat in Proc_Cursor; both are
    /// reset to 0 when the stick returns within ±0.2 on both axes.
    /// </summary>
    private float SelMoveCntX;
    private float SelMoveCntY;
    /// <summary>
    /// Selected row of the command list, kept within 0 to 8 by Proc_Cursor (2 to 6 in state 96);
    /// rows 2 and up refer to inventory slot SelPos - 2.
    /// </summary>
    private int SelPos;
    /// <summary>
    /// True while a single-step move may be accepted; cleared after one step and set again only
    /// once the stick is back in the dead zone, so one push moves the cursor once.
    /// </summary>
    private bool SelMoveOK = true;
    /// <summary>
    /// Blink phase of the cursor: 0 fades it out, 1 fades it up, 2 fades it down; Update sets it
    /// from the scene type.
    /// </summary>
    private int SelTenmet = 1;
    /// <summary>
    /// Frame counter, wrapping at 100, that lets the blink step run on every other call.
    /// </summary>
    private int SelTenCnt = 1;
    /// <summary>
    /// Y coordinate of each of the nine cursor rows, filled in Start.
    /// </summary>
    private float[] SelYY = new float[9];

    // その他ゲームオプジェクトリストの作製
    private CSub cSub;
    /// <summary>
    /// Sibling script components on the Script_Sub and Script_Sound objects, fetched in Start.
    /// </summary>
    private CShopKanri cShop;
    private CSoundKanri cSound;
    private CItemKanri cItem;
    private CFieldKanri cField;
    private CBattle cBattle;
    private COpening_Ending cOPED;
    private GameObject STitleTx;
    private GameObject MsgTx;
    private GameObject HelpTx;
    private GameObject DebugTx;
    private TextMeshProUGUI STitleTMP;
    private TextMeshProUGUI MsgTMP;
    private TextMeshProUGUI HelpTMP;
    private TextMeshProUGUI DebugTMP;

    private GameObject PrologueFr;
    private GameObject PrologHpFr;
    private GameObject PrologueTx;
    private GameObject PrologHpTx;
    private TextMeshProUGUI PrologueTMP;
    private TextMeshProUGUI PrologHpTMP;

    private GameObject MonsStaFrm;
    private GameObject MonsStaBase;
    private GameObject MonsStaTx;
    private TextMeshProUGUI MonsStaTMP;

    private GameObject TitleVerTx;
    private TextMeshProUGUI TitleVerTMP;

    private GameObject MonsImgOBJ;
    private GameObject MonsImgFrm;

    private GameObject TitleOBJ;
    private GameObject TitleBack;
    private GameObject TitleLogo1;
    private GameObject TitleLogo2;
    private GameObject TitleSelT1;
    private GameObject TitleSelT2;
    private GameObject TitleBase;
    private GameObject TitleCsr;
    /// <summary>
    /// Every object tagged UI_Txt or UI_Frm; the opening, the ending and the return to the title
    /// fade these as whole groups.
    /// </summary>
    private GameObject[] UI_TxtOBJ;
    private GameObject[] UI_FrmOBJ;

    // Load用複数GameObject配列
    private GameObject[] tLoadOBJ = new GameObject[6];

    // 画像データ
    private Sprite LogoSpr;
    private Sprite TitSpr;
    private Sprite BackSpr_B;
    private Sprite BackSpr_W;

    // 本スクリプトの開始後最初に1回のみ実行する処理
    private void Start()
    {
        // Turns off every action map of the PlayerInput first; inputActionFormat, run from the
        // first Update, later enables only the map it needs.
        foreach (InputActionMap wMap in GetComponent<PlayerInput>().actions.actionMaps)
        {
            wMap.Disable();
        }

        // vSync is turned off so that the 60 fps target below applies; at this rate the 120-frame
        // logo wait lasts about two seconds and the 180-frame ending wait about three.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;
        // Starting window size, which matches scrSizeSW 0 in the cycle handled by Update.
        Screen.SetResolution(1280, 720, FullScreenMode.Windowed);

        scrSizeSW = 0;
        CCommon.SeedChange(2);

        // Both objects are required, because the component lookups below dereference them
        // directly.
        GameObject SubObj = GameObject.Find("Script_Sub");
        GameObject SoundObj = GameObject.Find("Script_Sound");

        // 他スクリプト取得
        cSub = SubObj.GetComponent<CSub>();
        cShop = SubObj.GetComponent<CShopKanri>();
        cItem = SubObj.GetComponent<CItemKanri>();
        cField = SubObj.GetComponent<CFieldKanri>();
        cBattle = SubObj.GetComponent<CBattle>();
        cOPED = SubObj.GetComponent<COpening_Ending>();
        cSound = SoundObj.GetComponent<CSoundKanri>();

        // 個別のオブジェクトのGetComponent
        this.TitleOBJ = GameObject.Find("Title_Image");
        this.TitleBack = GameObject.Find("Title_Back");
        this.TitleLogo1 = GameObject.Find("Title_Logo1");
        this.TitleLogo2 = GameObject.Find("Title_Logo2");
        this.TitleSelT1 = GameObject.Find("Title_Sel");
        this.TitleSelT2 = GameObject.Find("Title_Sel2");
        this.TitleBase = GameObject.Find("Title_SelBase");
        this.TitleCsr = GameObject.Find("Title_Cursor");

        this.PrologueTx = GameObject.Find("PrologueTx");
        this.PrologueFr = GameObject.Find("PrologueFr");
        this.PrologHpTx = GameObject.Find("PrologHpTx");
        this.PrologHpFr = GameObject.Find("PrologHpFr");

        this.MonsStaFrm = GameObject.Find("ItemStatus_Frm");
        this.MonsStaBase = GameObject.Find("ItemStatus");
        this.MonsStaTx = GameObject.Find("ItemStatus_Tx");

        // The tagged groups are collected once here and reused by every fade of the game UI.
        this.UI_TxtOBJ = GameObject.FindGameObjectsWithTag("UI_Txt");
        this.UI_FrmOBJ = GameObject.FindGameObjectsWithTag("UI_Frm");

        this.MonsImgFrm = GameObject.Find("MonsImage_Frm");
        this.MonsImgOBJ = GameObject.Find("MonsImage");

        this.STitleTx = GameObject.Find("STitleTx");
        this.MsgTx = GameObject.Find("MsgTx");
        this.HelpTx = GameObject.Find("HelpTx");
        this.DebugTx = GameObject.Find("DebugTx");
        this.TitleVerTx = GameObject.Find("TitleVer_Tx");

        this.STitleTMP = this.STitleTx.GetComponent<TextMeshProUGUI>();
        this.MsgTMP = this.MsgTx.GetComponent<TextMeshProUGUI>();
        this.HelpTMP = this.HelpTx.GetComponent<TextMeshProUGUI>();
        this.PrologueTMP = this.PrologueTx.GetComponent<TextMeshProUGUI>();
        this.PrologHpTMP = this.PrologHpTx.GetComponent<TextMeshProUGUI>();
        this.MonsStaTMP = this.MonsStaTx.GetComponent<TextMeshProUGUI>();
        this.TitleVerTMP = this.TitleVerTx.GetComponent<TextMeshProUGUI>();

        this.DebugTMP = this.DebugTx.GetComponent<TextMeshProUGUI>();
        // The debug text is visible only when CDataBase.DebugSW is set, and Update writes to it
        // only in that case as well.
        this.DebugTMP.enabled = CDataBase.DebugSW;

        // Load用配列に格納
        this.tLoadOBJ[0] = GameObject.Find("BackImage");
        this.tLoadOBJ[1] = GameObject.Find("PCSta1_Tx");
        this.tLoadOBJ[2] = GameObject.Find("PCSta2_Tx");
        this.tLoadOBJ[3] = GameObject.Find("PCSta3_Tx");
        this.tLoadOBJ[4] = GameObject.Find("PCSta4_Tx");
        this.tLoadOBJ[5] = GameObject.Find("PCSta5_Tx");

        // When no BGMKanri object exists yet, the data base is formatted and loaded,
        // DataFileLoad(1) runs and sound data is loaded; if BGMKanri is already present this whole
        // step is skipped.
        if (GameObject.Find("BGMKanri") == null)
        {
            CDataKanri.DB_Data_Format();
            CDataKanri.DB_Data_Load();
            CDataKanri.DataFileLoad(1);
            cSound.Load_SoundData();
        }

        // BGM(場所になければ探して)指定
        if (!this.BgmObj) { this.BgmObj = GameObject.Find("BGMKanri"); }
        if (!this.SeObj) { this.SeObj = GameObject.Find("SEKanri"); }

        // Volume調整値取得
        this.BgmVolUpd = (float)(CDataBase.ConfigDB.BGM_Vol) / 1000;

        // 画像ロード
        LogoSpr = Resources.Load<Sprite>("Image/background/Back_Logo");
        TitSpr = Resources.Load<Sprite>("Image/background/Back00");
        BackSpr_B = Resources.Load<Sprite>("Image/background/blackOnly");
        BackSpr_W = Resources.Load<Sprite>("Image/background/whiteOnly");

        // 選択カーソル座標の整理
        this.SelYY[0] = 1.925f;
        // Rows step down by 0.85 from 1.925, so row 1 sits at 1.075, row 2 at 0.225 and row 8 at
        // -4.875; Proc_Cursor indexes this array with SelPos, so SelPos must stay within 0 to 8.
        for (int i = 1; i < this.SelYY.Length; i++) { this.SelYY[i] = this.SelYY[i - 1] - 0.85f; }

        // 選択カーソルの初期化
        this.SelCursor = GameObject.Find("Cursor");
        // SelPos is still 0 here, so the cursor starts on the top row.
        this.SelCursor.transform.position = new Vector3(5.4f, this.SelYY[this.SelPos], 0f);

        // 各種表示更新
        cSub.Set_Objects_CSubScript();
        cSub.Display_PcStatus();
        cSub.Display_CommandList(this.CtrlSW);
        cBattle.Set_Objects_CBattle();
        cField.Set_Objects_CFieldKanri();
        cItem.Set_Objects_CItemKanri();
        cShop.Set_Objects_CShopKanri();
        cOPED.Prologue_TextSet();
        cOPED.Epilogue_TextSet();

        // Called while CtrlSW is still -60 and SelPos is 0.
        cShop.Display_Village_Shop(this.CtrlSW, this.SelPos);
        // Runs state -60 immediately with no keys, so the logo setup and the first fade step of
        // state -59 happen before the first Update.
        OP_and_ED_Proc(new int[5] { 0, 0, 0, 0, 0 });
    }

    // プレイヤーのキー入力処理(CtrlSW条件で分岐して処理を行う)
    private void Update()
    {
        // WTenmetTyp describes the scene for cursor handling: 0 has no menu and the cursor fades
        // out, 1 allows item detail (left) and discard (right), 2 allows only item detail, 3
        // allows only cursor movement, and 9 reads input without moving SelPos.
        int WTenmetTyp = 0;
        int WOk = 0;
        Vector2 WSelKY = Vector2.zero;
        int WKX = 0;
        int WKY = 0;
        int WExit = 0;
        int WUserEdit = 0;
        int WScreen = 0;

        // InputAction 用の初期化
        if (!CDataBase.Chk_InputAction)
        {
            // Runs once, because inputActionFormat sets the flag CDataBase.Chk_InputAction. The
            // act_ fields are read further down, so this has to come before any input is sampled.
            inputActionFormat();
        }

        // Update開始時始点で必要であれば使用カラーテーブル書換
        if (CtrlSW >= 0)
        {
            // Only in-game states (CtrlSW 0 and above) refresh the color table; the opening and
            // title do not.
            CDataKanri.ColorUpd_Display();
        }

        // 移動開始時の戦闘コマンドフォーマット
        if (CDataBase.tmp_Battle_SW == 1 && CtrlSW == 1)
        {
            // Matches only in state 1, so a battle that begins while moving opens the battle
            // command list (11); state 11 later sets tmp_Battle_SW to 2, after which this no
            // longer matches.
            this.CtrlSW = 11;
            cSub.Display_CommandList(this.CtrlSW);
        }

        // 敗北の場合に村へ戻る処理へ
        if (CDataBase.tmp_Battle_SW == 3 && CtrlSW != 13)
        {
            // Forces the battle result state while tmp_Battle_SW is 3; state 13 sets tmp_Battle_SW
            // to 0 when confirmed, which ends this override.
            this.CtrlSW = 13;
        }

        // 加護・転身の場所指定移動
        if (CDataBase.tmp_Data_int[7] >= 1 && CtrlSW == 22)
        {
            // Only from the church menu (22): a raised flag in tmp_Data_int[7] or [8] sends the
            // game to state 97, which clears both flags so the jump happens once.
            this.CtrlSW = 97;
        }
        if (CDataBase.tmp_Data_int[8] >= 1 && CtrlSW == 22)
        {
            this.CtrlSW = 97;
        }

        // 死亡イベント時の処理
        if (CDataBase.PlayerDB.SleepSW >= 1)
        {
            // Checked every frame, so while SleepSW stays at 1 or more the game is held in state
            // 84; the game-over check below comes later and wins when both are set.
            this.CtrlSW = 84;
        }
        if (CDataBase.PlayerDB.GameOverSW >= 1)
        {
            // State 85 clears GameOverSW when it leaves; without that, this line would force state
            // 85 again on the next frame.
            this.CtrlSW = 85;
        }

        // 各場面での移動スピードの指定(WTenmetTypeに代入)
        if (CtrlSW == 1)
        {
            WTenmetTyp = 1;
        }
        if (CtrlSW == 11)
        {
            WTenmetTyp = 1;
        }
        if (CtrlSW == 12)
        {
            WTenmetTyp = 1;
        }
        if (CtrlSW == 21)
        {
            WTenmetTyp = 1;
        }
        if (CtrlSW == 22)
        {
            WTenmetTyp = 3;
        }
        if (CtrlSW == 23)
        {
            WTenmetTyp = 1;
        }
        if (CtrlSW == 24)
        {
            WTenmetTyp = 2;
        }
        if (CtrlSW == 25)
        {
            WTenmetTyp = 2;
        }
        if (CtrlSW == 26)
        {
            WTenmetTyp = 2;
        }
        if (CtrlSW == 51)
        {
            WTenmetTyp = 3;
        }
        if (CtrlSW == 96)
        {
            WTenmetTyp = 3;
        }
        // Every negative state uses type 9, so stick input is still read for the title menu while
        // SelPos stays unchanged.
        if (CtrlSW <= -1)
        {
            WTenmetTyp = 9;
        }
        if (WTenmetTyp == 0)
        {
            // With no menu the blink phase drops to 0, and the next scene that has a menu restarts
            // it at 1 instead of resuming a fade-down.
            this.SelTenmet = 0;
        }
        if (WTenmetTyp >= 1 && this.SelTenmet == 0)
        {
            this.SelTenmet = 1;
        }

        // 各場面でのキー入力を受付
        WSelKY = this.act_Navigate.ReadValue<Vector2>();

        // WKX takes the horizontal result and WKY the vertical one. Each is ±1 on the first
        // push and ±2 on held repeats.
        int[] WKResult = this.Proc_Cursor(WSelKY, 0, WTenmetTyp);
        WKX = WKResult[0];
        WKY = WKResult[1];
        // Enter, Cancel, ScreenSize and UserEdit count only on the frame they are pressed, so
        // holding them does not repeat.
        if (this.act_EnterKey.WasPressedThisFrame()) { WOk = 1; }
        if (this.act_CancelKey.WasPressedThisFrame()) { WExit = 1; }
        if (this.act_ScreenSize.WasPressedThisFrame()) { WScreen = 1; }
        if (this.act_UserEdit.WasPressedThisFrame()) { WUserEdit = 1; }

        // 戦闘以外の(アイテム画面)キー入力時の処理
        if (WTenmetTyp >= 1)
        {
            // Left on an item row opens the detail view (state 31) for slot SelPos - 2. In state
            // 26 the row refers to the shop list tmp_Bukiya_Itm instead of the inventory, and
            // WFlag1 = 1 passes this to ItemStatus_Disp. Slots holding 0 or less are ignored.
            // Because it returns at once, the other input of that frame is dropped.
            if (WTenmetTyp <= 2 && SelPos >= 2 && WKX <= -1)
            {
                int WOk2 = 0;
                int WFlag1 = 0;
                if (CtrlSW != 26 && CDataBase.InvenDB.ItemNo[SelPos - 2] > 0) { WOk2 = 1; WFlag1 = 0; }
                if (CtrlSW == 26 && CDataBase.tmp_Bukiya_Itm[SelPos - 2] > 0) { WOk2 = 1; WFlag1 = 1; }
                if (WOk2 == 1)
                {
                    // Stores the state and the title and help texts so that state 31 can put them
                    // back on Enter or Cancel.
                    this.saveSW = this.CtrlSW;
                    this.CtrlSW = 31;
                    this.saveTx[0] = this.STitleTMP.text;
                    this.saveTx[1] = this.HelpTMP.text;
                    this.HelpTMP.text = cSub.Get_HelpText(this.CtrlSW, this.SelPos);

                    // ステータス表記表示
                    cItem.ItemStatus_Disp(SelPos - 2, WFlag1);
                    cSound.SEPlay(this.SeObj, 1);

                    return;
                }
            }
            // Right on a filled inventory row asks to discard the item (state 92); only type 1
            // scenes allow this, so the shops of type 2 do not.
            if (WTenmetTyp == 1 && SelPos >= 2 && WKX >= 1 && CDataBase.InvenDB.ItemNo[SelPos - 2] > 0)
            {
                this.saveSW = this.CtrlSW;
                this.CtrlSW = 92;
                this.saveTx[1] = this.HelpTMP.text;
                this.saveTx[2] = this.MsgTMP.text;
                cItem.ItemDispose(SelPos - 2);
                cSound.SEPlay(this.SeObj, 1);
                return;
            }
        }

        // 共通：画面サイズ切り替えキー入力時の処理
        if (WScreen >= 1)
        {
            // Cycles 0, 1, 2, 3, 0: a 1280x720 window, a 1600x900 window, a 1920x1080 window, then
            // 1920x1080 full-screen window. It works in any state and returns, so the state blocks
            // never see that frame's other input.
            this.scrSizeSW++;
            if (this.scrSizeSW >= 4)
            {
                this.scrSizeSW = 0;
            }
            if (this.scrSizeSW == 0)
            {
                Screen.SetResolution(1280, 720, FullScreenMode.Windowed);
            }
            if (this.scrSizeSW == 1)
            {
                Screen.SetResolution(1600, 900, FullScreenMode.Windowed);
            }
            if (this.scrSizeSW == 2)
            {
                Screen.SetResolution(1920, 1080, FullScreenMode.Windowed);
            }
            if (this.scrSizeSW == 3)
            {
                Screen.SetResolution(1920, 1080, FullScreenMode.FullScreenWindow);
            }
            cSound.SEPlay(this.SeObj, 2);
            return;
        }

        // デバッグ用ステータス表示の切り替え処理
        if (CDataBase.DebugSW)
        {
            // The debug readout is rebuilt every frame with the current state and cursor row.
            string wText = "DebugTx\n";
            wText += "CtrlSW：" + CtrlSW.ToString() + "\n";
            wText += "SelPos：" + SelPos.ToString();
            this.DebugTMP.text = wText;

            // デバッグキーで毒付与
            if (this.act_DebugCnt.WasPressedThisFrame())
            {
                // Sets PoisonSW to 50 and redraws the command list and status; the DebugCnt action
                // is enabled only when DebugSW is set (see inputActionFormat).
                CDataBase.PlayerDB.PoisonSW = 50;
                cSub.Display_CommandList(this.CtrlSW);
                cSub.Display_PcStatus();
                print(wText);
            }
        }

        // オープニング、エンディング時の処理
        if (CtrlSW <= -1 || CtrlSW >= 101)
        {
            // Opening and ending states receive the keys in the order horizontal, vertical, Enter,
            // Cancel, UserEdit, and OP_and_ED_Proc reads them by those indexes.
            int[] wRecvKey = new int[] { WKX, WKY, WOk, WExit, WUserEdit };
            this.OP_and_ED_Proc(wRecvKey);
            return;
        }

        // 場面１(移動コマンド)でキー入力があった際の処理
        if (CtrlSW == 1)
        {
            // Cancel acts as choosing row 1, so Cancel and Enter on row 1 behave the same. The
            // Proc_Cursor call with optSW 1 moves the cursor sprite to the forced row and skips
            // the blink step; the other menu states use the same pattern.
            if (WExit >= 1)
            {
                WOk = 1;
                this.SelPos = 1;
                this.Proc_Cursor(WSelKY, 1, WTenmetTyp);
            }
            if (WOk >= 1)
            {
                if (this.SelPos == 0)
                {
                    // In the trial build the advance stops once FieldDB.Lv reaches 2: the message
                    // is shown and Ct is left unchanged.
                    if (CDataBase.TrialSW && CDataBase.FieldDB.Lv >= 2)
                    {
                        string wTrial = "";
                        wTrial += "＊ 体験版はここまでです。\n\n";
                        wTrial += "   しかし、魔王を封印する戦いはこの後も続きます...\n";
                        wTrial += "　 この世界の未来を紡ぐために製品版にご期待ください！";
                        this.MsgTMP.text = wTrial;
                        cSound.SEPlay(this.SeObj, 2);
                        return;
                    }

                    // Advancing adds one to Ct and shows the new position first. If GameOverSW is
                    // set by then the frame ends here, and the override at the top of Update takes
                    // over on the next frame.
                    CDataBase.FieldDB.Ct++;
                    this.MsgTMP.text = cField.Display_NowPosText(1);
                    cSub.Display_PcStatus();
                    cSub.Display_CommandList(this.CtrlSW);
                    if (CDataBase.PlayerDB.GameOverSW >= 1) { return; }

                    // Proc_NextField runs before the event check, so Iv is read at the Ct it
                    // leaves. A value of 1 or more is passed on to display the monster and to load
                    // CBattle.tBtl; 0 or less means nothing happens there apart from a sound.
                    Proc_NextField();
                    if (CDataBase.FieldDB.Iv[CDataBase.FieldDB.Ct] <= 0)
                    {
                        cSound.SEPlay(this.SeObj, 2);
                    }
                    if (CDataBase.FieldDB.Iv[CDataBase.FieldDB.Ct] >= 1)
                    {
                        cSound.SEPlay(this.SeObj, 7);
                        cField.Display_monsterImage(CDataBase.FieldDB.Iv[CDataBase.FieldDB.Ct]);
                        cBattle.Get_MonsterData_to_tBtl(CDataBase.FieldDB.Iv[CDataBase.FieldDB.Ct]);
                    }
                }
                else if (this.SelPos == 1)
                {
                    // When Chk_ComTx(1) returns 2, row 1 becomes a return-to-village confirmation
                    // (state 91) with texts saved for Cancel; any other result opens place
                    // selection (state 51).
                    if (cSub.Chk_ComTx(SelPos) == 2)
                    {
                        this.saveSW = this.CtrlSW;
                        this.CtrlSW = 91; ;
                        this.saveTx[1] = this.HelpTMP.text;
                        this.saveTx[2] = this.MsgTMP.text;
                        cSound.SEPlay(this.SeObj, 2);
                        this.MsgTMP.text = "  ----- 確認 -----\n\n村へ戻りますか？";
                        this.HelpTMP.text = "［Ｚ］村へ戻る　［Ｘ］キャンセル";
                    }
                    else
                    {
                        this.CtrlSW = 51;
                        cSound.SEPlay(this.SeObj, 2);
                        this.MsgTMP.text = "＊ 移動先を選んでください。";
                        this.HelpTMP.text = "［Ｚ］決定　［Ｘ］キャンセル";
                        cSub.Display_CommandList(this.CtrlSW);
                    }
                }
                else if (this.SelPos >= 2)
                {
                    // ItemUseProc receives the row number itself, not SelPos - 2.
                    cItem.ItemUseProc(this.SelPos);
                    cSub.Display_CommandList(this.CtrlSW);
                }
            }
            // The help line is computed every frame but assigned only when it differs, so the text
            // is not rewritten on every frame.
            string wHelp = cSub.Get_HelpText(this.CtrlSW, this.SelPos);
            if (this.HelpTMP.text != wHelp)
            {
                this.HelpTMP.text = wHelp;
            }
            return;
        }

        // 場面（1,2）(戦闘コマンド)でキー入力があった際の処理
        if ((CtrlSW == 11) || (CtrlSW == 12))
        {
            // Cancel acts as row 1, the flee command.
            if (WExit >= 1)
            {
                WOk = 1;
                this.SelPos = 1;
                this.Proc_Cursor(WSelKY, 1, WTenmetTyp);
            }
            if (WOk >= 1)
            {
                if (SelPos == 0)
                {
                    // モンスターステータスを表示
                    this.saveSW = this.CtrlSW;
                    this.CtrlSW = 35;
                    this.saveTx[0] = this.STitleTMP.text;
                    this.saveTx[1] = this.HelpTMP.text;
                    this.HelpTMP.text = cSub.Get_HelpText(this.CtrlSW, this.SelPos);
                    this.MonsStaFrm.GetComponent<SpriteRenderer>().enabled = true;
                    this.MonsStaBase.GetComponent<SpriteRenderer>().enabled = true;
                    this.MonsStaTMP.text = cBattle.Display_MonsterData(CBattle.tBtl.No);
                    // Line spacing 35 is used while the status is shown; state 35 sets it back to
                    // 100.
                    this.MonsStaTMP.lineSpacing = 35;
                    this.MonsStaTMP.enabled = true;
                    this.MsgTMP.enabled = false;

                    // ステータス用画像を前に移動
                    MonsImgFrm.transform.position = new Vector3(-0.3f, 2.5f, 0f);
                    MonsImgOBJ.transform.position = new Vector3(-0.3f, 2.5f, 0f);
                    MonsImgFrm.GetComponent<SpriteRenderer>().sortingOrder += 10;
                    MonsImgOBJ.GetComponent<SpriteRenderer>().sortingOrder += 10;
                    cSound.SEPlay(this.SeObj, 2);
                    return;
                }
                else if (SelPos == 1)
                {
                    // 逃走
                    this.saveSW = this.CtrlSW;
                    this.CtrlSW = 91; ;
                    this.saveTx[1] = this.HelpTMP.text;
                    this.saveTx[2] = this.MsgTMP.text;
                    cSound.SEPlay(this.SeObj, 2);
                    this.MsgTMP.text = "  ----- 確認 -----\n\n逃亡して村へ戻りますか？";
                }
                else if (SelPos >= 2)
                {
                    // Using a filled slot in state 11 starts the battle BGM (4 when FieldDB.Lv is
                    // 3 or lower, 8 when it is 4 or higher), sets tmp_Battle_SW to 2 and moves to
                    // state 12, so later item uses leave the music alone. ItemUseProc is called
                    // even for an empty slot.
                    if (CDataBase.InvenDB.ItemNo[SelPos - 2] >= 1)
                    {
                        if (CtrlSW == 11)
                        {
                            if (CDataBase.FieldDB.Lv <= 3) { cSound.BGMPlay(this.BgmObj, 4); }
                            if (CDataBase.FieldDB.Lv >= 4) { cSound.BGMPlay(this.BgmObj, 8); }
                        }
                        cSound.SEPlay(this.SeObj, 2);
                        CDataBase.tmp_Battle_SW = 2;
                        this.CtrlSW = 12;
                    }
                    cItem.ItemUseProc(this.SelPos);
                    cSub.Display_CommandList(this.CtrlSW);
                }
            }
            string wHelp = cSub.Get_HelpText(this.CtrlSW, this.SelPos);
            if (this.HelpTMP.text != wHelp)
            {
                this.HelpTMP.text = wHelp;
            }
            return;
        }

        // 場面３(戦闘結果)でキー入力があった際の処理
        if (CtrlSW == 13)
        {
            if (WOk >= 1)
            {
                // Enter on the result hides the monster image and clears tmp_Battle_SW, which
                // stops the override at the top of Update from forcing state 13 again.
                cSound.SEPlay(this.SeObj, 6);
                this.MonsImgOBJ.GetComponent<SpriteRenderer>().enabled = false;
                this.MonsImgFrm.GetComponent<SpriteRenderer>().enabled = false;

                // バトル終了フラグを0に
                CDataBase.tmp_Battle_SW = 0;

                // エンディングに切り替える
                if (CBattle.tBtl.No == 30)
                {
                    string wMsg = "が、倒れた魔王の傷はすぐに塞がっていく。\n\n";
                    wMsg += "あなたは古文書にあった儀式を行う。\n";
                    wMsg += "おそらく200年前の先祖も行った儀式だ。\n\n";
                    wMsg += "魔王の身体は次第に水晶化していった。\n";
                    wMsg += "これで世界は再び救われたのだろう...\n";
                    cSound.BGMPlay(this.BgmObj, 1);
                    this.MsgTMP.text = wMsg;
                    this.CtrlSW = 101;
                    this.HelpTMP.text = cSub.Get_HelpText(this.CtrlSW, this.SelPos);
                    return;
                }

                // 合って当たらない場合は通過、レベルの高さによりBGM変更
                if (CDataBase.FieldDB.Lv <= 2) { cSound.BGMPlay(this.BgmObj, 5); }
                if (CDataBase.FieldDB.Lv >= 3) { cSound.BGMPlay(this.BgmObj, 3); }

                this.MsgTMP.text = cBattle.Get_Gold_and_Exp();
                cSub.Display_CommandList(this.CtrlSW);
                cSub.Display_PcStatus();
                // Next state: 15 by default, 14 if Exp has reached Nxt, back to 15 once Lvl is 30
                // or more, and 1 when the result is 15 with no drop (DrN 0 or less). Example: Exp
                // 120, Nxt 100 and Lvl 12 give 14; with Lvl 30 and DrN 5 it stays 15 and the help
                // text is updated.
                this.CtrlSW = 15;
                if (CDataBase.PlayerDB.Exp >= CDataBase.PlayerDB.Nxt) { this.CtrlSW = 14; }
                if (CDataBase.PlayerDB.Lvl >= 30) { this.CtrlSW = 15; }
                if (this.CtrlSW == 15 && CBattle.tBtl.DrN <= 0)
                {
                    this.CtrlSW = 1;
                }
                if (this.CtrlSW == 15)
                {
                    this.HelpTMP.text = cSub.Get_HelpText(this.CtrlSW, this.SelPos);
                }
            }
            return;
        }

        // 場面14(レベルアップ情報表示)でキー入力があった際の処理
        if (CtrlSW == 14)
        {
            if (WOk >= 1)
            {
                // After the level-up text the same drop rule as state 13 applies: 15 when DrN is
                // above 0, otherwise back to 1.
                this.MsgTMP.text = cBattle.Get_LevelUp_Text();
                cSub.Display_PcStatus();
                cSound.SEPlay(this.SeObj, 9);
                this.CtrlSW = 15;
                if (CBattle.tBtl.DrN <= 0)
                {
                    this.CtrlSW = 1;
                }
                if (this.CtrlSW == 15)
                {
                    this.HelpTMP.text = cSub.Get_HelpText(this.CtrlSW, this.SelPos);
                }
            }
            return;
        }

        // 場面15(取得アイテム確認)でキー入力があった際の処理
        if (CtrlSW == 15)
        {
            if (WOk >= 1)
            {
                // States 13 and 14 move to 15 only when DrN is above 0. IndexOf finds the first
                // ItemDB entry whose No equals DrN, and its sw value selects the handling: 2 and 3
                // lead to state 94 about inventory slot 5 or 6, and every other value is handled
                // as type 1.
                int WDrn_idx = System.Array.IndexOf(CDataBase.ItemDB.No, CBattle.tBtl.DrN);
                int WDrn_Typ = CDataBase.ItemDB.sw[WDrn_idx];

                string wText1 = "----- 確認 -----\n\n※ 拾う場合は現在の鎧を捨てます。";
                string wText2 = "----- 確認 -----\n\n※ 拾う場合は現在の盾を捨てます。";
                string wText = CBattle.tBtl.Nm + " は宝箱を持っていた。\n";
                cItem.Set_DropNo(); // 対象武器防具判定
                wText += "宝箱から " + CDataBase.ItemDB.Nm[WDrn_idx] + " を見つけた！\n";
                wText += CDataBase.ItemDB.Nm[WDrn_idx] + " を拾いますか？\n\n";

                // 武器防具以外のドロップ対応
                if (WDrn_Typ != 2 && WDrn_Typ != 3) { WDrn_Typ = 1; }

                if (WDrn_Typ == 2)
                {
                    // The replace warning is added only when slot 5 already holds an item; state
                    // 94 is used either way, and type 3 does the same with slot 6.
                    if (CDataBase.InvenDB.ItemNo[5] >= 1)
                    {
                        wText += wText1;
                    }
                    CtrlSW = 94;
                }
                if (WDrn_Typ == 3)
                {
                    if (CDataBase.InvenDB.ItemNo[6] >= 1)
                    {
                        wText += wText2;
                    }
                    CtrlSW = 94;
                }
                if (WDrn_Typ == 1)
                {
                    // Type 1 first calls Ins_invenDB_DropItem with 0. A result of -1 or less sends
                    // the player to state 96 to pick a slot to overwrite; otherwise state 95 asks
                    // a plain yes or no.
                    CtrlSW = 95;
                    if (cItem.Ins_invenDB_DropItem(CBattle.tBtl.DrN, 0) <= -1)
                    {
                        wText += "----- 確認 -----\n\n";
                        wText += "※ 拾う場合は不要な道具を選んでください。";
                        CtrlSW = 96;
                    }
                }
                this.MsgTMP.text = wText;
                this.HelpTMP.text = cSub.Get_HelpText(this.CtrlSW, this.SelPos);
            }
            return;
        }

        // 場面２１(村コマンド)でキー入力があった際の処理
        if (CtrlSW == 21)
        {
            // Cancel acts as row 1, which leads to state 22.
            if (WExit >= 1)
            {
                WOk = 1;
                this.SelPos = 1;
                this.Proc_Cursor(WSelKY, 1, WTenmetTyp);
            }
            if (WOk >= 1)
            {
                if (this.SelPos == 0)
                {
                    this.CtrlSW = 1;
                }
                if (this.SelPos == 1)
                {
                    this.CtrlSW = 22;
                }
                if (this.SelPos >= 2)
                {
                    cItem.ItemUseProc(this.SelPos);
                    cSub.Display_CommandList(this.CtrlSW);
                }
                // Redraws only when the state changed; leaving for the field (1) draws field 1 and
                // appends the text from Get_IikanjinoEda.
                if (this.CtrlSW != 21)
                {
                    cSound.SEPlay(this.SeObj, 2);
                    cShop.Display_Village_Shop(this.CtrlSW, this.SelPos);
                    if (this.CtrlSW == 1)
                    {
                        cField.Display_Field(1);
                        this.MsgTMP.text += cField.Get_IikanjinoEda();
                    }
                    cSub.Display_CommandList(this.CtrlSW);
                }
            }
            string wHelp = cSub.Get_HelpText(this.CtrlSW, this.SelPos);
            if (this.HelpTMP.text != wHelp)
            {
                this.HelpTMP.text = wHelp;
            }
            return;
        }

        // 場面２２(教会メインメニュー)でキー入力があった際の処理
        if (CtrlSW == 22)
        {
            // Cursor movement redraws the menu. On rows 5 and 6, left and right change the BGM or
            // the SE volume, and index SelPos - 5 (0 for BGM, 1 for SE) selects which value is
            // shown.
            if (WKX != 0 || WKY != 0)
            {
                this.cShop.Display_Village_Shop(this.CtrlSW, this.SelPos);
                if (SelPos >= 5 && SelPos <= 6)
                {
                    if (WKX != 0 && SelPos == 5) { cSound.VolumeUpd_BGM(WKX); }
                    if (WKX != 0 && SelPos == 6) { cSound.VolumeUpd_SE(WKX); }
                    string WString = cSound.Get_SoundVolume(SelPos - 5);
                    if (WString != this.MsgTMP.text) { this.MsgTMP.text = WString; }
                }
                // Landing on a row next to a volume row cancels the pending change of that volume:
                // rows 4 and 6 border the BGM row 5, and rows 5 and 7 border the SE row 6.
                // Example: moving from row 5 down to row 6 calls VolumeUpd_Cancel(0) for BGM.
                if (SelPos == 4 || SelPos == 6) { cSound.VolumeUpd_Cancel(0); }
                if (SelPos == 5 || SelPos == 7) { cSound.VolumeUpd_Cancel(1); }
            }
            // Cancel acts as row 1 and returns to state 21.
            if (WExit >= 1)
            {
                WOk = 1;
                this.SelPos = 1;
                this.Proc_Cursor(WSelKY, 1, WTenmetTyp);
            }
            if (WOk >= 1)
            {
                // Row map: 0 goes to the field (1), 1 to state 21, 2 to 4 to states 23, 24 and 26,
                // 5 and 6 confirm the BGM or SE volume, 7 asks to load (81) and 8 asks to save
                // (82).
                if (this.SelPos == 0)
                {
                    this.CtrlSW = 1;
                }
                if (this.SelPos == 1)
                {
                    this.CtrlSW = 21;
                }
                if (this.SelPos == 2)
                {
                    this.CtrlSW = 23;
                }
                if (this.SelPos == 3)
                {
                    this.CtrlSW = 24;
                }
                if (this.SelPos == 4)
                {
                    this.CtrlSW = 26;
                }
                if (this.SelPos == 5)
                {
                    cSound.VolumeUpd_Enter(0);
                }
                if (this.SelPos == 6)
                {
                    cSound.VolumeUpd_Enter(1);
                }
                if (this.SelPos == 7)
                {
                    this.CtrlSW = 81;
                }
                if (this.SelPos == 8)
                {
                    this.CtrlSW = 82;
                }
                // Rows 2 to 4 play SE 3 and every other row plays SE 2.
                if (this.SelPos >= 2 && this.SelPos <= 4) { cSound.SEPlay(this.SeObj, 3); }
                else { cSound.SEPlay(this.SeObj, 2); }
                if (SelPos >= 5 && SelPos <= 6)
                {
                    string WString = cSound.Get_SoundVolume(SelPos - 5);
                    if (WString != this.MsgTMP.text) { this.MsgTMP.text = WString; }
                }
            }
            if (CtrlSW != 22)
            {
                if (this.CtrlSW == 1)
                {
                    cField.Display_Field(1);
                    this.MsgTMP.text += cField.Get_IikanjinoEda();
                    cSub.Display_CommandList(this.CtrlSW);
                }
                // The sub-menus start with the cursor on row 0, and state 26 also builds its list
                // with Bukiya_SellList.
                if ((this.CtrlSW >= 23) && (this.CtrlSW <= 26))
                {
                    this.SelPos = 0;
                    this.Proc_Cursor(WSelKY, 1, WTenmetTyp);
                    if (this.CtrlSW == 26) { cShop.Bukiya_SellList(); }
                }
                // States up to 80 redraw the shop area and the commands; 81 and 82 show a prompt
                // instead.
                if (this.CtrlSW <= 80)
                {
                    cShop.Display_Village_Shop(this.CtrlSW, this.SelPos);
                    cSub.Display_CommandList(this.CtrlSW);
                }
                if (this.CtrlSW >= 81)
                {
                    // The last save time comes from PlayerDB.SvTime or, if that is empty, from
                    // Zenkai_SaveTime, and an empty result counts as no save. Loading with no save
                    // shows a message and stays in 22; saving always asks, adding an overwrite
                    // note when a time exists.
                    string WTime = CDataBase.PlayerDB.SvTime;
                    string WMsg = "";
                    if (WTime == "") { WTime = CDataKanri.Zenkai_SaveTime(); }
                    if (WTime != "") { WTime = "   前回セーブ時間 " + WTime; }

                    if (this.CtrlSW == 81)
                    {
                        if (WTime != "") { WMsg = "＊ セーブデータを読込しますか？\n\n" + WTime; }
                        if (WTime == "")
                        {
                            WMsg = "＊ セーブデータは存在しません...";
                            this.CtrlSW = 22;
                        }
                    }
                    if (this.CtrlSW == 82)
                    {
                        WMsg = "＊ 現在のデータをセーブしますか？\n\n";
                        if (WTime != "")
                        {
                            WMsg += "   古いデータは上書きされます...\n\n";
                            WMsg += WTime;
                        }
                    }
                    this.MsgTMP.text = WMsg;
                }
            }
            string wHelp = cSub.Get_HelpText(this.CtrlSW, this.SelPos);
            if (this.HelpTMP.text != wHelp)
            {
                this.HelpTMP.text = wHelp;
            }
            return;
        }

        // 場面２３(教会回復)でキー入力があった際の処理
        if (CtrlSW == 23)
        {
            // In the sub-menus Cancel selects row 0, the back row, so it returns to 22.
            if (WExit >= 1)
            {
                WOk = 1;
                this.SelPos = 0;
                this.Proc_Cursor(WSelKY, 1, WTenmetTyp);
            }
            if (WOk >= 1)
            {
                if (this.SelPos == 0)
                {
                    this.CtrlSW = 22;
                    cSound.SEPlay(this.SeObj, 4);
                    cShop.Display_Village_Shop(this.CtrlSW, this.SelPos);
                    cSub.Display_CommandList(this.CtrlSW);
                }
                // Treatment runs only on row 1 when NHP is below MHP and at least 1 gold is held;
                // otherwise Enter on row 1 only refreshes the message below.
                if ((this.SelPos == 1) && (CDataBase.PlayerDB.MHP > CDataBase.PlayerDB.NHP) &&
                    (CDataBase.PlayerDB.Gld >= 1))
                {
                    cShop.TiryoIn_Kaifuku();
                    cSub.Display_PcStatus();
                    cSound.SEPlay(this.SeObj, 5);
                }
            }
            // After any input, row 1 shows the treatment message and the other rows redraw the
            // menu.
            if (WKX != 0 || WKY != 0 || WOk != 0 || WExit != 0)
            {
                if (this.SelPos != 1)
                {
                    cShop.Display_Village_Shop(this.CtrlSW, this.SelPos);
                }
                if (this.SelPos == 1)
                {
                    cShop.TiryoIn_Msg();
                }
            }
            string wHelp = cSub.Get_HelpText(this.CtrlSW, this.SelPos);
            if (this.HelpTMP.text != wHelp)
            {
                this.HelpTMP.text = wHelp;
            }
            return;
        }

        // 場面２４(鍛冶やメニュー)でキー入力があった際の処理
        if (CtrlSW == 24)
        {
            if (WExit >= 1)
            {
                WOk = 1;
                this.SelPos = 0;
                this.Proc_Cursor(WSelKY, 1, WTenmetTyp);
            }
            if (WOk >= 1)
            {
                if (this.SelPos == 0)
                {
                    this.CtrlSW = 22;
                    cSound.SEPlay(this.SeObj, 4);
                    cShop.Display_Village_Shop(this.CtrlSW, this.SelPos);
                    cSub.Display_CommandList(this.CtrlSW);
                }
                // Acts only while the pending amount in tmp_Data_int[0] is nonzero. On success
                // that amount is added to Gld and then zeroed, so a second Enter on the same row
                // does nothing until tmp_Data_int[0] is set again.
                if (this.SelPos >= 1 && CDataBase.tmp_Data_int[0] != 0)
                {
                    string wText = this.MsgTMP.text;
                    // Chk_PlayerGold must return exactly 1 here, while state 26 accepts any value
                    // of 1 or more.
                    if (cSub.Chk_PlayerGold() == 1)
                    {
                        cSound.SEPlay(this.SeObj, 5);
                        cShop.Kajiya_Syuri(this.SelPos);
                        CDataBase.PlayerDB.Gld = CDataBase.PlayerDB.Gld + CDataBase.tmp_Data_int[0];
                        CDataBase.tmp_Data_int[0] = 0;
                        cSub.Display_PcStatus();
                        cSub.Display_CommandList(this.CtrlSW);
                        wText += "\n\n＊ よし、修理できたぞ！";
                    }
                    else
                    {
                        cSound.SEPlay(this.SeObj, 2);
                        wText += "\n\n＊ お金が足りないな...";
                    }
                    this.MsgTMP.text = wText;
                }
            }
            // Moving onto an item row calls Kajiya_Msg with the row, and row 0 redraws the menu.
            if (WKX != 0 || WKY != 0)
            {
                if (this.SelPos == 0)
                {
                    this.cShop.Display_Village_Shop(this.CtrlSW, this.SelPos);
                }
                if (this.SelPos >= 1)
                {
                    cShop.Kajiya_Msg(this.SelPos);
                }
            }
            string wHelp = cSub.Get_HelpText(this.CtrlSW, this.SelPos);
            if (this.HelpTMP.text != wHelp)
            {
                this.HelpTMP.text = wHelp;
            }
        }

        // 場面２５(道具屋メニュー)でキー入力があった際の処理
        if (CtrlSW == 25)
        {
            if (WExit >= 1)
            {
                WOk = 1;
                this.SelPos = 0;
                this.Proc_Cursor(WSelKY, 1, WTenmetTyp);
            }
            if (WOk >= 1)
            {
                if (this.SelPos == 0)
                {
                    this.CtrlSW = 22;
                    cSound.SEPlay(this.SeObj, 4);
                    cShop.Display_Village_Shop(this.CtrlSW, this.SelPos);
                    cSub.Display_CommandList(this.CtrlSW);
                }
                // Row 1 switches to state 26 and builds its list with Bukiya_SellList; row 1 in
                // state 26 switches back to 25.
                if (this.SelPos == 1)
                {
                    this.CtrlSW = 26;
                    cSound.SEPlay(this.SeObj, 2);
                    cShop.Display_Village_Shop(this.CtrlSW, this.SelPos);
                    cShop.Bukiya_SellList();
                    cSub.Display_CommandList(this.CtrlSW);
                }
                // A row with a positive amount in tmp_Data_int[0] empties inventory slot SelPos -
                // 2, adds that amount to Gld and zeroes it.
                if (this.SelPos >= 2 && CDataBase.tmp_Data_int[0] > 0)
                {
                    cSound.SEPlay(this.SeObj, 14);
                    CDataBase.InvenDB.ItemNo[SelPos - 2] = 0;
                    CDataBase.InvenDB.UseCnt[SelPos - 2] = 0;
                    CDataBase.PlayerDB.Gld = CDataBase.PlayerDB.Gld + CDataBase.tmp_Data_int[0];
                    CDataBase.tmp_Data_int[0] = 0;
                    cSub.Display_PcStatus();
                    cSub.Display_CommandList(this.CtrlSW);
                    this.MsgTMP.text += "\n\n＊ 毎度ありがとうございます。";
                }
            }
            if (WKX != 0 || WKY != 0)
            {
                if (this.SelPos == 0)
                {
                    this.cShop.Display_Village_Shop(this.CtrlSW, this.SelPos);
                }
                if (this.SelPos >= 1)
                {
                    // Bukiya_Msg takes 1 here and 2 in state 26.
                    cShop.Bukiya_Msg(1, this.SelPos);
                }
            }
            string wHelp = cSub.Get_HelpText(this.CtrlSW, this.SelPos);
            if (this.HelpTMP.text != wHelp)
            {
                this.HelpTMP.text = wHelp;
            }
            return;
        }

        // 場面２６(武器屋メニュー)でキー入力があった際の処理
        if (CtrlSW == 26)
        {
            if (WExit >= 1)
            {
                WOk = 1;
                this.SelPos = 0;
                this.Proc_Cursor(WSelKY, 1, WTenmetTyp);
            }
            if (WOk >= 1)
            {
                if (this.SelPos == 0)
                {
                    this.CtrlSW = 22;
                    cSound.SEPlay(this.SeObj, 4);
                    cShop.Display_Village_Shop(CtrlSW, SelPos);
                    cSub.Display_CommandList(CtrlSW);
                }
                if (this.SelPos == 1)
                {
                    this.CtrlSW = 25;
                    cSound.SEPlay(this.SeObj, 2);
                    cShop.Display_Village_Shop(CtrlSW, SelPos);
                    cSub.Display_CommandList(CtrlSW);
                }
                // A purchase needs a listed item on the row and a positive item number in
                // tmp_Data_int[1]. On success Gld changes by tmp_Data_int[0], inventory slot
                // tmp_Data_int[2] gets item tmp_Data_int[1] with UseCnt tmp_Data_int[3], the list
                // entry is removed, and all four values are zeroed so the purchase cannot repeat.
                if (this.SelPos >= 2 &&
                    CDataBase.tmp_Bukiya_Itm[this.SelPos - 2] > 0 &&
                    CDataBase.tmp_Data_int[1] > 0)
                {
                    if (cSub.Chk_PlayerGold() >= 1)
                    {
                        cSound.SEPlay(this.SeObj, 14);
                        CDataBase.PlayerDB.Gld = CDataBase.PlayerDB.Gld + CDataBase.tmp_Data_int[0];
                        CDataBase.InvenDB.ItemNo[CDataBase.tmp_Data_int[2]] = CDataBase.tmp_Data_int[1];
                        CDataBase.InvenDB.UseCnt[CDataBase.tmp_Data_int[2]] = CDataBase.tmp_Data_int[3];
                        CDataBase.tmp_Bukiya_Itm[this.SelPos - 2] = 0;
                        CDataBase.tmp_Data_int[0] = 0;
                        CDataBase.tmp_Data_int[1] = 0;
                        CDataBase.tmp_Data_int[2] = 0;
                        CDataBase.tmp_Data_int[3] = 0;
                        cSub.Display_PcStatus();
                        cSub.Display_CommandList(this.CtrlSW);
                        this.MsgTMP.text += "\n\n＊ 毎度ありがとうございます。";
                    }
                    else
                    {
                        // When the gold check fails nothing is changed; only a message is
                        // appended.
                        this.MsgTMP.text += "\n\n＊ お金が足りません...";
                    }
                }
            }
            if (WKX != 0 || WKY != 0)
            {
                if (this.SelPos == 0)
                {
                    this.cShop.Display_Village_Shop(this.CtrlSW, this.SelPos);
                }
                if (this.SelPos >= 1)
                {
                    cShop.Bukiya_Msg(2, this.SelPos);
                }
            }
            string wHelp = cSub.Get_HelpText(this.CtrlSW, this.SelPos);
            if (this.HelpTMP.text != wHelp)
            {
                this.HelpTMP.text = wHelp;
            }
            return;
        }

        // 場面３１(道具、武器防具詳細)でキー入力があった際の処理
        if (CtrlSW == 31)
        {
            // Enter or Cancel closes the detail view and puts back the state, title and help saved
            // when it opened.
            if (WOk >= 1 || WExit >= 1)
            {
                this.CtrlSW = this.saveSW;
                this.STitleTMP.text = this.saveTx[0];
                this.HelpTMP.text = this.saveTx[1];
                cItem.ItemStatus_Delete();
                cSound.SEPlay(this.SeObj, 1);
                return;
            }
        }

        // 場面３５(モンスターステータス)でキー入力があった際の処理
        if (CtrlSW == 35)
        {
            if (WOk >= 1 || WExit >= 1)
            {
                // Undoes every change made when the overlay opened, including the raise in sorting
                // order.
                this.CtrlSW = this.saveSW;
                this.STitleTMP.text = this.saveTx[0];
                this.HelpTMP.text = this.saveTx[1];

                this.MonsStaFrm.GetComponent<SpriteRenderer>().enabled = false;
                this.MonsStaBase.GetComponent<SpriteRenderer>().enabled = false;
                this.MonsStaTMP.lineSpacing = 100;
                this.MonsStaTMP.enabled = false;
                this.MsgTMP.enabled = true;
                MonsImgFrm.transform.position = new Vector3(-3.1f, 1.7f, 0f);
                MonsImgOBJ.transform.position = new Vector3(-3.1f, 1.7f, 0f);
                MonsImgFrm.GetComponent<SpriteRenderer>().sortingOrder -= 10;
                MonsImgOBJ.GetComponent<SpriteRenderer>().sortingOrder -= 10;
                cSound.SEPlay(this.SeObj, 1);
                return;
            }
        }

        // 場面５１(場所選択)でキー入力があった際の処理
        if (this.CtrlSW == 51)
        {
            // Cancel acts as row 1, which goes back to state 1.
            if (WExit >= 1)
            {
                WOk = 1;
                this.SelPos = 1;
                this.Proc_Cursor(WSelKY, 1, WTenmetTyp);
            }
            if (WOk >= 1)
            {
                // Row 0 advances like state 1 but sets CtrlSW to 1 first, and plays SE 1 instead
                // of SE 2 when there is no encounter.
                if (this.SelPos == 0)
                {
                    if (CDataBase.TrialSW && CDataBase.FieldDB.Lv >= 2)
                    {
                        string wTrial = "";
                        wTrial += "＊ 体験版はここまでです。\n\n";
                        wTrial += "   しかし、魔王を封印する戦いはこの後も続きます...\n";
                        wTrial += "　 この世界の未来を紡ぐために製品版にご期待ください！";
                        this.MsgTMP.text = wTrial;
                        cSound.SEPlay(this.SeObj, 2);
                        return;
                    }

                    this.CtrlSW = 1;
                    CDataBase.FieldDB.Ct++;
                    this.MsgTMP.text = cField.Display_NowPosText(1);
                    cSub.Display_PcStatus();
                    cSub.Display_CommandList(this.CtrlSW);
                    if (CDataBase.PlayerDB.GameOverSW >= 1) { return; }
                    Proc_NextField();
                    if (CDataBase.FieldDB.Iv[CDataBase.FieldDB.Ct] <= 0)
                    {
                        cSound.SEPlay(this.SeObj, 1);
                    }
                    if (CDataBase.FieldDB.Iv[CDataBase.FieldDB.Ct] >= 1)
                    {
                        cSound.SEPlay(this.SeObj, 7);
                        cField.Display_monsterImage(CDataBase.FieldDB.Iv[CDataBase.FieldDB.Ct]);
                        cBattle.Get_MonsterData_to_tBtl(CDataBase.FieldDB.Iv[CDataBase.FieldDB.Ct]);
                        return;
                    }
                }
                else if (this.SelPos == 1)
                {
                    // Row 1 leaves place selection and returns to state 1.
                    this.CtrlSW = 1;
                    cSub.Display_CommandList(this.CtrlSW);
                    cSound.SEPlay(this.SeObj, 2);
                    return;
                }
                else if (this.SelPos == 2)
                {
                    // Row 2 asks to return to the village (91) and saves the texts for Cancel.
                    this.saveSW = this.CtrlSW;
                    this.CtrlSW = 91; ;
                    this.saveTx[1] = this.HelpTMP.text;
                    this.saveTx[2] = this.MsgTMP.text;
                    cSound.SEPlay(this.SeObj, 2);
                    this.MsgTMP.text = "  ----- 確認 -----\n\n村へ戻りますか？";
                    this.HelpTMP.text = cSub.Get_HelpText(this.CtrlSW, this.SelPos);
                    return;
                }
                else if (this.SelPos >= 3)
                {
                    // Rows 3 and up draw field SelPos - 2 when Chk_ComTx returns 1 for the row;
                    // for example, row 4 draws field 2. The state stays 51.
                    if (cSub.Chk_ComTx(this.SelPos) == 1)
                    {
                        cField.Display_Field(this.SelPos - 2);
                        cSub.Display_CommandList(this.CtrlSW);
                        cSound.SEPlay(this.SeObj, 4);
                    }
                }
            }
            return;
        }

        // 場面８１,８２(ロード、セーブ確認)でキー入力があった際の処理
        if (CtrlSW >= 81 && CtrlSW <= 82)
        {
            // Folds the keys into one code, 1 for Enter and 2 for Cancel; Cancel wins when both
            // are pressed on the same frame.
            if (WOk >= 1) { WOk = 1; }
            if (WExit >= 1) { WOk = 2; }
            if (WOk > 0)
            {
                string wMsg = "＊ キャンセルしました。";
                if (WOk == 1)
                {
                    // Loading hides the six tLoadOBJ objects, loads save 0 and moves to state 83,
                    // which fades them back in. Saving writes save 0 and returns to 22 at once.
                    if (this.CtrlSW == 81)
                    {
                        for (int i = 0; i < tLoadOBJ.Length; i++)
                        {
                            CCommon.ObjectUPDalpha(this.tLoadOBJ[i], -255, 0);
                        }
                        cSound.BGMPlay(this.BgmObj, 0);
                        CDataKanri.DataFileLoad(0);
                        wMsg = "＊ ロードが終了しました。";
                        this.CtrlSW = 83;
                    }
                    if (this.CtrlSW == 82)
                    {
                        CDataKanri.DataFileSave(0);
                        wMsg = "＊ セーブが終了しました。";
                        this.CtrlSW = 22;
                    }
                    cSub.Display_PcStatus();
                }
                if (WOk == 2)
                {
                    this.CtrlSW = 22;
                }
                cSound.SEPlay(this.SeObj, 2);
                // The result is appended to the prompt already in MsgTMP.
                this.MsgTMP.text += "\n\n" + wMsg;
                return;
            }
        }

        // 場面８３(ロード中:画像遷移中)
        if (CtrlSW == 83)
        {
            // Each of the six objects fades up by 10 toward 255, and the state waits until the six
            // results add up to 6; from 0, 26 steps of 10 reach 255.
            int WCnt = 0;
            for (int i = 0; i < tLoadOBJ.Length; i++)
            {
                WCnt += CCommon.ObjectUPDalpha(this.tLoadOBJ[i], 10, 255);
            }
            if (WCnt >= 6)
            {
                // The battle flags are cleared before returning to state 22.
                CDataBase.tmp_Bukiya_Cre = 0;
                CDataBase.tmp_Battle_SW = 0;
                cSound.BGMPlay(this.BgmObj, 2);
                this.CtrlSW = 22;
            }
            return;
        }

        // 場面８４(HP０で気絶)
        if (CtrlSW == 84)
        {
            if (WOk >= 1)
            {
                // Each Enter calls ItemUseProc with 99. Once SleepSW has dropped to 0 the battle
                // continues in state 12; otherwise the override at the top of Update keeps state
                // 84.
                cItem.ItemUseProc(99);
                cSub.Display_CommandList(this.CtrlSW);
                if (CDataBase.PlayerDB.SleepSW <= 0)
                {
                    this.CtrlSW = 12;
                }
            }
            return;
        }

        // 場面８５(ゲームオーバー)
        if (CtrlSW == 85)
        {
            // With save 0 present, Enter reloads it (87) and Cancel goes to the title (86);
            // without it, either key goes to the title. The codes 851 and 852 select the help text
            // for each case.
            if (CDataKanri.DataFileSonzai(0) == 1)
            {
                this.HelpTMP.text = cSub.Get_HelpText(851, 0);
                if (WOk >= 1) { this.CtrlSW = 87; }
                if (WExit >= 1) { this.CtrlSW = 86; }
            }
            else
            {
                this.HelpTMP.text = cSub.Get_HelpText(852, 0);
                if (WOk >= 1 || WExit >= 1) { this.CtrlSW = 86; }
            }
            // This block does not return, so a choice made now runs state 86 or 87 in the same
            // frame.
            if (this.CtrlSW != 85)
            {
                CDataBase.PlayerDB.GameOverSW = 0;
            }
        }

        // 場面８６(タイトルへ戻る)
        if (CtrlSW == 86)
        {
            // Shows the title sprites, steps TitleOBJ toward alpha 0 and TitleBack to full, hides
            // the game UI, and hands over to state -58, which completes the fade and builds the
            // title screen.
            cSound.BGMPlay(this.BgmObj, 1);
            this.TitleOBJ.GetComponent<SpriteRenderer>().enabled = true;
            this.TitleBack.GetComponent<SpriteRenderer>().enabled = true;
            CCommon.ObjectUPDalpha(this.TitleOBJ, -255, 0);
            CCommon.ObjectUPDalpha(this.TitleBack, 255, 255);
            for (int i = 0; i < UI_TxtOBJ.Length; i++)
            {
                CCommon.ObjectUPDalpha(UI_TxtOBJ[i], -255, 0);
            }
            for (int i = 0; i < UI_FrmOBJ.Length; i++)
            {
                CCommon.ObjectUPDalpha(UI_FrmOBJ[i], -255, 0);
            }
            this.CtrlSW = -58;
            return;
        }

        // 場面８７(セーブから再開)
        if (CtrlSW == 87)
        {
            // Same load sequence as state 81, after which the village screen is drawn for state 22
            // while state 83 runs the fade-in.
            for (int i = 0; i < tLoadOBJ.Length; i++)
            {
                CCommon.ObjectUPDalpha(this.tLoadOBJ[i], -255, 0);
            }
            cSound.BGMPlay(this.BgmObj, 0);
            this.CtrlSW = 83;
            this.SelPos = 0;
            CDataKanri.DataFileLoad(0);
            cSub.Display_PcStatus();
            cSound.SEPlay(this.SeObj, 4);
            cShop.Display_Village_Shop(22, this.SelPos);
            cSub.Display_CommandList(22);
            // Prepends the load message to the text that the village drawing has just set.
            this.MsgTMP.text = "＊ ロードが終了しました。\n\n" + this.MsgTMP.text;
            return;
        }

        // 場面９１(逃走確認)でキー入力があった際の処理
        if (CtrlSW == 91)
        {
            // Cancel puts back the state and texts saved when the confirmation opened; Enter
            // returns to the village (22), clearing the sleep, poison and battle flags.
            if (WExit >= 1)
            {
                this.CtrlSW = this.saveSW;
                this.HelpTMP.text = this.saveTx[1];
                this.MsgTMP.text = this.saveTx[2];
            }
            if (WOk >= 1)
            {
                this.CtrlSW = 22;
                cSound.SEPlay(this.SeObj, 4);
                cShop.Display_Village_Shop(this.CtrlSW, this.SelPos);
                cSub.Display_CommandList(this.CtrlSW);
                cSound.BGMPlay(this.BgmObj, 2);
                CDataBase.PlayerDB.SleepSW = 0;
                CDataBase.PlayerDB.PoisonSW = 0;
                CDataBase.tmp_Bukiya_Cre = 0;
                CDataBase.tmp_Battle_SW = 0;
                cSub.Display_PcStatus();
            }
            return;
        }

        // 場面９２(不要道具廃棄確認)でキー入力があった際の処理
        if (CtrlSW == 92)
        {
            // Both keys put back the saved state and texts; Enter also empties inventory slot
            // SelPos - 2. SelPos still points at that row because state 92 has scene type 0, so
            // Proc_Cursor does not move it.
            if (WOk >= 1) { WOk = 1; }
            if (WExit >= 1) { WOk = 2; }
            if (WOk > 0)
            {
                this.CtrlSW = this.saveSW;
                this.HelpTMP.text = this.saveTx[1];
                this.MsgTMP.text = this.saveTx[2];
                cSound.SEPlay(this.SeObj, 2);
                if (WOk == 1)
                {
                    CDataBase.InvenDB.ItemNo[SelPos - 2] = 0;
                    CDataBase.InvenDB.UseCnt[SelPos - 2] = 0;
                    cSub.Display_CommandList(CtrlSW);
                }
                return;
            }
        }

        // 場面９４,９５,９６(自動アイテム取得)でキー入力があった際の処理
        if (CtrlSW >= 94 && CtrlSW <= 96)
        {
            // Enter takes the drop (94 through Get_DropItem_armor_shield, 95 through
            // Ins_invenDB_DropItem with 1, 96 into slot SelPos - 2), and Cancel leaves it; both
            // return to state 1 with the position text.
            if (WOk >= 1) { WOk = 1; }
            if (WExit >= 1) { WOk = 2; }
            if (WOk > 0)
            {
                if (WOk == 1)
                {
                    if (this.CtrlSW == 94) { cItem.Get_DropItem_armor_shield(); }
                    if (this.CtrlSW == 95) { cItem.Ins_invenDB_DropItem(CBattle.tBtl.DrN, 1); }
                    if (this.CtrlSW == 96) { cItem.Ins_invenDB_to_Pos(CBattle.tBtl.DrN, this.SelPos - 2); }
                }
                this.CtrlSW = 1;
                cSub.Display_CommandList(this.CtrlSW);
                cSound.SEPlay(this.SeObj, 2);
                this.MsgTMP.text = cField.Display_NowPosText(2);
                this.HelpTMP.text = cSub.Get_HelpText(this.CtrlSW, this.SelPos);
                return;
            }
        }

        // 場面９７(特定パラメータ未読込処理)
        if (this.CtrlSW == 97)
        {
            // Runs without waiting for input: it builds the message from the raised flags, clears
            // tmp_Data_int[7] and [8] so the church-menu check does not fire again, and moves to
            // 98 in the same frame.
            string WStr1 = "が破損しています。\n初期データをファイルに上書きしました。";
            string WStr2 = "";
            if (CDataBase.tmp_Data_int[7] >= 1) { WStr2 += "セーブデータ "; }
            if (CDataBase.tmp_Data_int[8] >= 1) { WStr2 += "コンフィグデータ "; }
            CDataBase.tmp_Data_int[7] = 0;
            CDataBase.tmp_Data_int[8] = 0;
            this.MsgTMP.text = "【 確認 】\n\n" + WStr2 + WStr1;
            this.HelpTMP.text = cSub.Get_HelpText(this.CtrlSW, this.SelPos);
            this.CtrlSW = 98;
        }

        // 場面９８(特定パラメータ未読込処理)
        if (this.CtrlSW == 98)
        {
            // Enter dismisses the message and redraws the menu for state 22.
            if (WOk >= 1)
            {
                this.CtrlSW = 22;
                cSound.SEPlay(this.SeObj, 2);
                cShop.Display_Village_Shop(this.CtrlSW, this.SelPos);
                cSub.Display_CommandList(this.CtrlSW);
            }
            return;
        }
    }

    /// <summary>
    /// Once Ct has reached 31, the field level goes up by one, PlayerDB.FLv keeps the highest level
    /// reached, and the new field is drawn. Example: Ct 31, Lv 2 and FLv 2 give Lv 3 and FLv 3;
    /// with FLv 5 it stays 5.
    /// </summary>
    private void Proc_NextField()
    {
        if (CDataBase.FieldDB.Ct >= 31)
        {
            CDataBase.FieldDB.Lv++;
            if (CDataBase.PlayerDB.FLv < CDataBase.FieldDB.Lv)
            {
                CDataBase.PlayerDB.FLv = CDataBase.FieldDB.Lv;
            }
            cField.Display_Field(CDataBase.FieldDB.Lv);
        }
    }

    // 場面OP(タイトルロゴ表示)
    private void OP_and_ED_Proc(int[] wRecvKey)
    {
        // The title cursor turns 2 degrees about its X axis on every call during the opening.
        if (CtrlSW >= -60 && CtrlSW <= -1)
        {
            this.TitleCsr.transform.Rotate(2, 0, 0, Space.Self);
        }

        // 場面－６０：ロゴ画像を前に、スタートタイトルを白背景
        if (CtrlSW == -60)
        {
            // Shows the logo on a white background with the logo at alpha 0 and the game UI
            // hidden, then falls through into state -59 in the same call.
            this.TitleOBJ.GetComponent<SpriteRenderer>().sprite = LogoSpr;
            this.TitleOBJ.GetComponent<SpriteRenderer>().enabled = true;
            this.TitleBack.GetComponent<SpriteRenderer>().sprite = BackSpr_W;
            this.TitleBack.GetComponent<SpriteRenderer>().enabled = true;
            CCommon.ObjectUPDalpha(this.TitleOBJ, -255, 0);
            CCommon.ObjectUPDalpha(this.TitleBack, 255, 255);
            for (int i = 0; i < UI_TxtOBJ.Length; i++)
            {
                CCommon.ObjectUPDalpha(UI_TxtOBJ[i], -255, 0);
            }
            for (int i = 0; i < UI_FrmOBJ.Length; i++)
            {
                CCommon.ObjectUPDalpha(UI_FrmOBJ[i], -255, 0);
            }
            this.CtrlSW = -59;
        }

        // 場面－５９：ロゴ画像を徐々に表示
        if (this.CtrlSW == -59)
        {
            int WOK = 0;
            // The logo fades in by 26 per frame; after 120 frames or any key the background turns
            // black and -58 begins.
            CCommon.ObjectUPDalpha(this.TitleOBJ, 26, 255);
            EnterCnt += 1;
            if (EnterCnt >= 120) { WOK = 1; }
            if (this.Get_InKeyAny() == 1) { WOK = 1; }
            if (WOK >= 1)
            {
                this.TitleBack.GetComponent<SpriteRenderer>().sprite = BackSpr_B;
                this.CtrlSW = -58;
                EnterCnt = 0;
            }
            return;
        }

        // 場面－５８：ロゴ画像を徐々に非表示
        if (this.CtrlSW == -58)
        {
            // Fades the logo out by 26 per frame, about 10 frames from full. Once it is done, the
            // title picture is swapped in, the title parts are enabled at alpha 0 and the prologue
            // parts are hidden.
            int WCnt = CCommon.ObjectUPDalpha(this.TitleOBJ, -26, 0);
            if (WCnt >= 1)
            {
                this.TitleOBJ.GetComponent<SpriteRenderer>().sprite = TitSpr;
                this.TitleBack.GetComponent<SpriteRenderer>().sprite = BackSpr_B;
                this.TitleOBJ.GetComponent<SpriteRenderer>().enabled = true;
                this.TitleBack.GetComponent<SpriteRenderer>().enabled = true;
                this.TitleLogo1.GetComponent<SpriteRenderer>().enabled = true;
                this.TitleLogo2.GetComponent<SpriteRenderer>().enabled = true;
                this.TitleSelT1.GetComponent<SpriteRenderer>().enabled = true;
                this.TitleSelT2.GetComponent<SpriteRenderer>().enabled = true;
                this.TitleBase.GetComponent<SpriteRenderer>().enabled = true;
                this.TitleCsr.GetComponent<SpriteRenderer>().enabled = true;
                this.PrologueFr.GetComponent<SpriteRenderer>().enabled = false;
                this.PrologHpFr.GetComponent<SpriteRenderer>().enabled = false;

                this.PrologueTMP.enabled = false;
                this.PrologHpTMP.enabled = false;
                this.TitleVerTMP.enabled = true;

                CCommon.ObjectUPDalpha(this.TitleLogo1, -255, 0);
                CCommon.ObjectUPDalpha(this.TitleLogo2, -255, 0);
                CCommon.ObjectUPDalpha(this.TitleSelT1, -255, 0);
                CCommon.ObjectUPDalpha(this.TitleSelT2, -255, 0);
                CCommon.ObjectUPDalpha(this.TitleBase, -255, 0);
                CCommon.ObjectUPDalpha(this.TitleCsr, -255, 0);
                CCommon.ObjectUPDalpha(this.TitleVerTx, -255, 0);
                CCommon.ObjectUPDalpha(this.PrologueFr, -255, 0);
                CCommon.ObjectUPDalpha(this.PrologueTx, -255, 0);
                CCommon.ObjectUPDalpha(this.PrologHpFr, -255, 0);
                CCommon.ObjectUPDalpha(this.PrologHpTx, -255, 0);

                this.PrologHpTMP.text = "［Ｚ］次へ　 ［Ｘ］プロローグをスキップ";
                this.PrologueTMP.text = "";

                // Version prefixes stack outward: for a cleared trial on Windows without debug the
                // label reads "[体験版]* Ver.<version> for Windows".
                string wVer = "Ver." + Application.version.ToString();
                if (CDataBase.Chk_ClearSW >= 1) { wVer = "* " + wVer; }
                if (CDataBase.DebugSW) { wVer = "[Debug-mode] " + wVer; }
                if (CDataBase.TrialSW) { wVer = "[体験版]" + wVer; }
                if (CDataBase.Chk_Platform == 0) { wVer += " for Windows"; }
                if (CDataBase.Chk_Platform == 1) { wVer += " for WebGL"; }

                this.TitleVerTMP.text = wVer;

                cSound.BGMPlay(this.BgmObj, 1);

                // Two-item layout with the cursor on the lower item; with no save 0 the lower item
                // is hidden, and the upper item and the cursor move to about y -1.5.
                TitleSelT1.transform.position = new Vector3(0f, -1f, 0f);
                TitleSelT2.transform.position = new Vector3(0f, -2.08f, 0f);
                TitleCsr.transform.position = new Vector3(-1.6f, -2.05f, 0f);
                if (CDataKanri.DataFileSonzai(0) == 0)
                {
                    this.TitleSelT2.GetComponent<SpriteRenderer>().enabled = false;
                    TitleSelT1.transform.position = new Vector3(0f, -1.5f, 0f);
                    TitleCsr.transform.position = new Vector3(-1.6f, -1.47f, 0f);
                }
                this.CtrlSW = -57;
            }
        }

        // 場面－５７：タイトル画面を徐々に表示
        if (this.CtrlSW == -57)
        {
            // The other parts start fading only after TitleOBJ reports done, and TitleBase stops
            // at 230, not 255. The next state is -54 with both items, or -55 when the lower item
            // is hidden.
            int WSum = CCommon.ObjectUPDalpha(this.TitleOBJ, 26, 255);
            if (WSum >= 1)
            {
                WSum = WSum + CCommon.ObjectUPDalpha(this.TitleLogo1, 26, 255);
                WSum = WSum + CCommon.ObjectUPDalpha(this.TitleLogo2, 26, 255);
                WSum = WSum + CCommon.ObjectUPDalpha(this.TitleSelT1, 26, 255);
                WSum = WSum + CCommon.ObjectUPDalpha(this.TitleSelT2, 26, 255);
                WSum = WSum + CCommon.ObjectUPDalpha(this.TitleBase, 26, 230);
                WSum = WSum + CCommon.ObjectUPDalpha(this.TitleCsr, 26, 255);
                WSum = WSum + CCommon.ObjectUPDalpha(this.TitleVerTx, 26, 255);
            }
            if (WSum >= 7)
            {
                this.CtrlSW = -54;
                if (!this.TitleSelT2.GetComponent<SpriteRenderer>().enabled) { this.CtrlSW = -55; }
            }
        }

        // 場面－５５：タイトル画面表示反応待ち(２項目)
        if (this.CtrlSW == -55)
        {
            // With one item, Enter starts a new game: edit data files 10 and 11 are imported when
            // present outside the trial, the status is reset with Format_PcStatus(1), and the
            // prologue starts (-48).
            if (wRecvKey[2] >= 1)
            {
                if (!CDataBase.TrialSW && CDataKanri.DataFileSonzai(10) == 1)
                {
                    CDataKanri.Edit_Data_Import(0);
                }
                if (!CDataBase.TrialSW && CDataKanri.DataFileSonzai(11) == 1)
                {
                    CDataKanri.Edit_Data_Import(1);
                }
                cSound.SEPlay(this.SeObj, 2);
                CDataKanri.Format_PcStatus(1);
                this.CtrlSW = -48;
            }
            else if (wRecvKey[4] >= 1 && CDataBase.Chk_ClearSW >= 1)
            {
                // UserEdit works only after a clear (Chk_ClearSW 1 or more). The notice is put in
                // front of the version text, so repeated presses stack lines.
                string WMsg = "";
                if (CDataBase.TrialSW)
                {
                    WMsg = "--- 体験版では編集用CSVを出力できません ---\n" + TitleVerTMP.text;
                    this.TitleVerTMP.text = WMsg;
                }
                else
                {
                    WMsg = "--- 編集用CSVを出力しました ---\n" + TitleVerTMP.text;
                    this.TitleVerTMP.text = WMsg;
                    CDataKanri.Edit_Data_Export();  // デバッグ時のデータ編集用
                }
                cSound.SEPlay(this.SeObj, 2);
            }
        }

        // 場面－５４：タイトル画面表示反応待ち(３項目)
        if (this.CtrlSW == -54)
        {
            Vector3 wCSrPos = this.TitleCsr.transform.position;

            // Any vertical input toggles the cursor between the two items: from the top (y -0.98
            // or above) to -2.05, otherwise to -0.97. Only a nonzero value is tested, so the sign
            // of the vertical result does not matter.
            if (wRecvKey[1] != 0)
            {
                if (wCSrPos.y >= -0.98f) { wCSrPos.y = -2.05f; }
                else { wCSrPos.y = -0.97f; }
                this.TitleCsr.transform.position = wCSrPos;
                cSound.SEPlay(this.SeObj, 1);
            }
            else if (wRecvKey[2] >= 1)
            {
                if (!CDataBase.TrialSW && CDataKanri.DataFileSonzai(10) == 1)
                {
                    CDataKanri.Edit_Data_Import(0);
                }
                if (!CDataBase.TrialSW && CDataKanri.DataFileSonzai(11) == 1)
                {
                    CDataKanri.Edit_Data_Import(1);
                }
                cSound.SEPlay(this.SeObj, 2);
                // Below y -2 is the lower item: save 0 is loaded and the prologue is skipped
                // (-30). Above y -1 is the upper item: a new game with the prologue (-48).
                if (wCSrPos.y < -2f)
                {
                    CDataKanri.DataFileLoad(0);
                    this.CtrlSW = -30;
                }
                if (wCSrPos.y > -1f)
                {
                    CDataKanri.Format_PcStatus(1);
                    this.CtrlSW = -48;
                }
            }
            else if (wRecvKey[4] >= 1 && CDataBase.Chk_ClearSW >= 1)
            {
                string WMsg = "";
                if (CDataBase.TrialSW)
                {
                    WMsg = "--- 体験版では編集用CSVを出力できません ---\n" + this.TitleVerTMP.text;
                    this.TitleVerTMP.text = WMsg;
                }
                else
                {
                    WMsg = "--- 編集用CSVを出力しました ---\n" + this.TitleVerTMP.text;
                    this.TitleVerTMP.text = WMsg;
                    CDataKanri.Edit_Data_Export();   // デバッグ時のデータ編集用
                }
                cSound.SEPlay(this.SeObj, 2);
            }
        }

        // 場面－４８：プロローグフレーム表示
        if (this.CtrlSW == -48)
        {
            // Title parts fade out by 51 per frame, five frames from 255, and the seven results
            // must add up to 7 before the prologue frame is enabled.
            int WSum = CCommon.ObjectUPDalpha(this.TitleLogo1, -51, 0) +
            CCommon.ObjectUPDalpha(this.TitleLogo2, -51, 0) +
            CCommon.ObjectUPDalpha(this.TitleSelT1, -51, 0) +
            CCommon.ObjectUPDalpha(this.TitleSelT2, -51, 0) +
            CCommon.ObjectUPDalpha(this.TitleBase, -51, 0) +
            CCommon.ObjectUPDalpha(this.TitleCsr, -51, 0) +
            CCommon.ObjectUPDalpha(this.TitleVerTx, -51, 0);
            if (WSum >= 7)
            {
                this.PrologueFr.GetComponent<SpriteRenderer>().enabled = true;
                this.PrologHpFr.GetComponent<SpriteRenderer>().enabled = true;
                this.PrologueTMP.enabled = true;
                this.PrologHpTMP.enabled = true;
                this.CtrlSW = -47;
            }
        }

        // 場面－４７：プロローグフレーム徐々に表示
        if (CtrlSW == -47)
        {
            // The four prologue parts fade in by 51 per frame, and then page 0 of the prologue is
            // shown.
            int wCnt2 = CCommon.ObjectUPDalpha(this.PrologueFr, 51, 255) +
                CCommon.ObjectUPDalpha(this.PrologHpFr, 51, 255) +
                CCommon.ObjectUPDalpha(this.PrologueTx, 51, 255) +
                CCommon.ObjectUPDalpha(this.PrologHpTx, 51, 255);
            if (wCnt2 >= 4)
            {
                this.PrologueTMP.text = cOPED.Prologue_TextDisp(0);
                this.CtrlSW = -46;
            }
        }

        // 場面－４６～－３１：プロローグ読み進める
        if (this.CtrlSW >= -46 && this.CtrlSW <= -31)
        {
            // Enter shows page 47 + CtrlSW and advances: -46 shows page 1 and -32 shows page 15.
            // The step to -31 is turned straight into -30, so page 15 appears as the fade-out
            // starts. Cancel skips to -30.
            if (wRecvKey[2] >= 1)
            {
                this.PrologueTMP.text = cOPED.Prologue_TextDisp(47 + this.CtrlSW);
                cSound.SEPlay(this.SeObj, 1);
                this.CtrlSW++;
                if (this.CtrlSW >= -31) { this.CtrlSW = -30; }
            }
            else if (wRecvKey[3] >= 1)
            {
                this.CtrlSW = -30;
                cSound.SEPlay(this.SeObj, 1);
            }
        }

        // 場面－３０：プロローグ徐々に非表示＆タイトル画像を戻す
        if (this.CtrlSW == -30)
        {
            // Thirteen parts fade out until the results add up to 13. Then the title is disabled,
            // the game UI is set to full alpha, and play starts in state 22 on row 0 with the
            // battle flags cleared.
            int WCnt = CCommon.ObjectUPDalpha(this.TitleOBJ, -26, 0) +
                CCommon.ObjectUPDalpha(this.TitleBack, -26, 0) +
                CCommon.ObjectUPDalpha(this.PrologueFr, -26, 0) +
                CCommon.ObjectUPDalpha(this.PrologHpFr, -26, 0) +
                CCommon.ObjectUPDalpha(this.PrologueTx, -26, 0) +
                CCommon.ObjectUPDalpha(this.PrologHpTx, -26, 0) +
                CCommon.ObjectUPDalpha(this.TitleLogo1, -51, 0) +
                CCommon.ObjectUPDalpha(this.TitleLogo2, -51, 0) +
                CCommon.ObjectUPDalpha(this.TitleSelT1, -51, 0) +
                CCommon.ObjectUPDalpha(this.TitleSelT2, -51, 0) +
                CCommon.ObjectUPDalpha(this.TitleBase, -51, 0) +
                CCommon.ObjectUPDalpha(this.TitleCsr, -51, 0) +
                CCommon.ObjectUPDalpha(this.TitleVerTx, -51, 0);
            if (WCnt >= 13)
            {
                this.TitleOBJ.GetComponent<SpriteRenderer>().enabled = false;
                this.TitleBack.GetComponent<SpriteRenderer>().enabled = false;
                this.TitleLogo1.GetComponent<SpriteRenderer>().enabled = false;
                this.TitleLogo2.GetComponent<SpriteRenderer>().enabled = false;
                this.TitleSelT1.GetComponent<SpriteRenderer>().enabled = false;
                this.TitleSelT2.GetComponent<SpriteRenderer>().enabled = false;
                this.TitleBase.GetComponent<SpriteRenderer>().enabled = false;
                this.TitleCsr.GetComponent<SpriteRenderer>().enabled = false;
                this.PrologueFr.GetComponent<SpriteRenderer>().enabled = false;
                this.PrologHpFr.GetComponent<SpriteRenderer>().enabled = false;
                this.TitleVerTMP.enabled = false;
                this.PrologueTMP.enabled = false;
                this.PrologHpTMP.enabled = false;
                for (int i = 0; i < UI_TxtOBJ.Length; i++)
                {
                    CCommon.ObjectUPDalpha(UI_TxtOBJ[i], 255, 255);
                }
                for (int i = 0; i < UI_FrmOBJ.Length; i++)
                {
                    CCommon.ObjectUPDalpha(UI_FrmOBJ[i], 255, 255);
                }
                this.CtrlSW = 22;
                this.SelPos = 0;
                CDataBase.tmp_Bukiya_Cre = 0;
                CDataBase.tmp_Battle_SW = 0;
                cShop.Display_Village_Shop(this.CtrlSW, this.SelPos);
                cSub.Display_CommandList(this.CtrlSW);
                cSound.BGMPlay(this.BgmObj, 2);
                cSub.Display_PcStatus();
            }
        }

        // 場面１０１：エンディング前半
        if (this.CtrlSW == 101)
        {
            // Enter on the ending message brings back the title picture and the prologue frame to
            // show epilogue page 0. On platform 0 the clear flag is set and DataFileSave(1) runs;
            // other platforms skip this.
            if (wRecvKey[2] >= 1)
            {
                cSound.SEPlay(this.SeObj, 1);
                this.TitleOBJ.GetComponent<SpriteRenderer>().sprite = TitSpr;
                this.TitleBack.GetComponent<SpriteRenderer>().sprite = BackSpr_B;
                this.TitleOBJ.GetComponent<SpriteRenderer>().enabled = true;
                this.TitleBack.GetComponent<SpriteRenderer>().enabled = true;
                this.PrologueFr.GetComponent<SpriteRenderer>().enabled = true;
                this.PrologHpFr.GetComponent<SpriteRenderer>().enabled = true;
                this.PrologueTMP.enabled = true;
                this.PrologHpTMP.enabled = true;

                cSub.Get_HelpText(this.CtrlSW, 0);

                this.PrologueTMP.text = cOPED.Epilogue_TextDisp(0);
                this.PrologHpTMP.text = "［Ｚ］次へ";

                // エンディング迎えたらクリア印がつくように変更
                if (CDataBase.Chk_Platform == 0)
                {
                    CDataBase.Chk_ClearSW = 1;
                    CDataKanri.DataFileSave(1);
                }

                this.CtrlSW = 102;
            }
        }

        // 場面１０２：エンディング前半表示
        if (this.CtrlSW == 102)
        {
            // The game UI fades out by 51 but is not counted; only the six title and prologue
            // parts must add up to 6 before state 103.
            int WSum = 0;
            for (int i = 0; i < UI_TxtOBJ.Length; i++)
            {
                CCommon.ObjectUPDalpha(UI_TxtOBJ[i], -51, 0);
            }
            for (int i = 0; i < UI_FrmOBJ.Length; i++)
            {
                CCommon.ObjectUPDalpha(UI_FrmOBJ[i], -51, 0);
            }
            WSum = WSum + CCommon.ObjectUPDalpha(this.TitleBack, 51, 255);
            WSum = WSum + CCommon.ObjectUPDalpha(this.TitleOBJ, 26, 255);
            WSum = WSum + CCommon.ObjectUPDalpha(this.PrologueFr, 26, 255);
            WSum = WSum + CCommon.ObjectUPDalpha(this.PrologHpFr, 26, 255);
            WSum = WSum + CCommon.ObjectUPDalpha(this.PrologueTx, 26, 255);
            WSum = WSum + CCommon.ObjectUPDalpha(this.PrologHpTx, 26, 255);
            if (WSum >= 6)
            {
                this.CtrlSW = 103;
                EnterCnt = 0;
            }
        }

        // 場面１０３～１０８：エンディング進める
        if (this.CtrlSW >= 103 && this.CtrlSW <= 108)
        {
            // From 106 on, EnterCnt counts frames and forces a page turn at 180, while Enter turns
            // it earlier; the click SE plays only for a manual turn (EnterCnt 179 or less). The
            // page shown is CtrlSW - 102: 103 shows page 1 and 108 shows page 6, then the state
            // becomes 109.
            if (this.CtrlSW >= 106) { this.EnterCnt++; }
            if (wRecvKey[2] >= 1 || this.EnterCnt >= 180)
            {
                if (this.EnterCnt <= 179)
                {
                    cSound.SEPlay(this.SeObj, 1);
                }
                this.PrologueTMP.text = cOPED.Epilogue_TextDisp(this.CtrlSW - 102);
                this.CtrlSW++;
                EnterCnt = 0;
            }
            return;
        }

        // 場面１０９～１１０：エンディング終了後タイトルへ戻る
        if (this.CtrlSW == 109)
        {
            // The final page waits the same way, for 180 frames or Enter, without changing the
            // text.
            this.EnterCnt++;
            if (wRecvKey[2] >= 1 || this.EnterCnt >= 180)
            {
                if (this.EnterCnt <= 179)
                {
                    cSound.SEPlay(this.SeObj, 1);
                }
                this.CtrlSW++;
                EnterCnt = 0;
            }
        }
        if (this.CtrlSW == 110)
        {
            // After the prologue frame fades out, the opening restarts at -58, which fades the
            // title picture and rebuilds the title screen.
            int WSum = CCommon.ObjectUPDalpha(this.PrologueFr, -26, 0) + CCommon.ObjectUPDalpha(this.PrologHpFr, -26, 0) +
                CCommon.ObjectUPDalpha(this.PrologueTx, -26, 0) + CCommon.ObjectUPDalpha(this.PrologHpTx, -26, 0);
            if (WSum >= 4)
            {
                this.CtrlSW = -58;
            }
        }
    }

    // いずれかのキー、ボタンが押されたかを判定
    private int Get_InKeyAny()
    {
        // Returns 1 if any keyboard key or one of the listed gamepad buttons was pressed this
        // frame, otherwise 0. It reads the devices directly instead of the input actions, and
        // skips a device type with no current device.
        int WSum = 0;
        if (Keyboard.current != null)
        {
            if (Keyboard.current.anyKey.wasPressedThisFrame) { WSum = 1; }
        }
        if (Gamepad.current != null)
        {
            if (Gamepad.current.buttonSouth.wasPressedThisFrame) { WSum = 1; }
            if (Gamepad.current.buttonEast.wasPressedThisFrame) { WSum = 1; }
            if (Gamepad.current.buttonWest.wasPressedThisFrame) { WSum = 1; }
            if (Gamepad.current.buttonNorth.wasPressedThisFrame) { WSum = 1; }
            if (Gamepad.current.startButton.wasPressedThisFrame) { WSum = 1; }
            if (Gamepad.current.selectButton.wasPressedThisFrame) { WSum = 1; }
            if (Gamepad.current.leftShoulder.wasPressedThisFrame) { WSum = 1; }
            if (Gamepad.current.rightShoulder.wasPressedThisFrame) { WSum = 1; }
            if (Gamepad.current.leftTrigger.wasPressedThisFrame) { WSum = 1; }
            if (Gamepad.current.rightTrigger.wasPressedThisFrame) { WSum = 1; }
            if (Gamepad.current.leftStickButton.wasPressedThisFrame) { WSum = 1; }
            if (Gamepad.current.rightStickButton.wasPressedThisFrame) { WSum = 1; }
        }
        return WSum;
    }

    // 各場面でのアクション入力反応処理
    private int[] Proc_Cursor(Vector2 InArw, int optSW, int YMvOK)
    {
        // Index 0 of the result is horizontal and 1 is vertical. SelPos is changed in place; optSW
        // 1 skips the blink step, and YMvOK 0 skips all movement.
        int[] wResult = new int[2] { 0, 0 };
        // Holds SelPos before and after the move, so that a change can play SE 1.
        int[] wBackPos = new int[2] { SelPos, 0 };
        int wTemp = 0;

        // Y軸移動(YMvOK)が１以上あれば移動入力を受付
        if (YMvOK > 0)
        {
            // 左スティックの移動量にて入力カーソル移動処理
            // 計測値丸めと中央に戻ったかチェック
            if (InArw.y <= 0.2f && InArw.y >= -0.2f && InArw.x <= 0.2f && InArw.x >= -0.2f)
            {
                // Both axes inside ±0.2 clear the sums and re-arm single-step input; values
                // between 0.2 and 0.3 change neither.
                SelMoveCntX = 0f;
                SelMoveCntY = 0f;
                SelMoveOK = true;
            }

            // スティックの値が0.3以上あれば累計値に加算
            if (InArw.x >= 0.3f || InArw.x <= -0.3f)
            {
                // Deflection of 0.3 or more is added every frame. Example: a stick held at 1.0
                // reaches 50 after 50 frames and repeats, then the sum is set back to 43, so each
                // further repeat takes 7 more frames.
                SelMoveCntX += InArw.x;
            }
            if (InArw.y >= 0.3f || InArw.y <= -0.3f)
            {
                SelMoveCntY += InArw.y;
            }

            // スティックの加算値が50以上になった時の処理
            if (SelMoveCntX >= 50f) { wResult[0] = 2; SelMoveCntX = 43f; }
            if (SelMoveCntX <= -50f) { wResult[0] = -2; SelMoveCntX = -43f; }
            // The vertical signs differ between the two paths: up gives 1 on a first push but -2
            // on a repeat, and down gives -1 and 2. Callers only test the vertical value for
            // nonzero. Upward input lowers SelPos, toward the top row, and YMvOK 9 leaves SelPos
            // alone.
            if (SelMoveCntY >= 50f) { wResult[1] = -2; SelMoveCntY = 43f; if (YMvOK != 9) { SelPos -= 1; } }
            if (SelMoveCntY <= -50f) { wResult[1] = 2; SelMoveCntY = -43f; if (YMvOK != 9) { SelPos += 1; } }

            // 十字キー入力受付判定(MoveOKがtrue時受付)
            if (SelMoveOK)
            {
                // 十字キー入力受付
                if (InArw.x >= 0.3f) { wResult[0] = 1; SelMoveOK = false; }
                // The first frame past 0.3 gives a single step and clears SelMoveOK; that frame
                // cannot also produce a repeat, because the sums start from 0 after centering.
                if (InArw.x <= -0.3f) { wResult[0] = -1; SelMoveOK = false; }
                if (InArw.y >= 0.3f) { wResult[1] = 1; SelMoveOK = false; if (YMvOK != 9) { SelPos -= 1; } }
                if (InArw.y <= -0.3f) { wResult[1] = -1; SelMoveOK = false; if (YMvOK != 9) { SelPos += 1; } }
            }

            // 変更項目限定の個別処理
            if (CtrlSW == 96)
            {
                // In state 96 the rows wrap within 2 to 6, so only inventory slots 0 to 4 can be
                // chosen; elsewhere the nine rows wrap within 0 to 8, matching SelYY.
                if (SelPos < 2) { SelPos = 6; }
                if (SelPos > 6) { SelPos = 2; }
            }

            if (this.CtrlSW != 96)
            {
                if (SelPos > 8) { SelPos = 0; }
                if (SelPos < 0) { SelPos = 8; }
            }

            wBackPos[1] = this.SelPos;

            // 前回入力との比較し値が変われば効果音を鳴らす
            if (wBackPos[0] != wBackPos[1]) { cSound.SEPlay(this.SeObj, 1); }

            // The cursor sprite follows SelPos on every call that allows movement, even when
            // SelPos did not change.
            this.SelCursor.transform.position = new Vector3(5.4f, this.SelYY[SelPos], 0f);
        }

        // カーソルを点滅する
        if (optSW <= 0)
        {
            // The blink advances on every second call: phase 1 steps alpha by 1 up to 30, phase 2
            // steps it down to 5, and reaching the target flips the phase. Phase 0 fades the
            // cursor to 0 and never flips, because wTemp stays 0.
            SelTenCnt++;
            if (SelTenCnt >= 100) { SelTenCnt = 0; }
            if (SelTenCnt % 2 == 0)
            {
                if (this.SelTenmet == 1) { wTemp = CCommon.ObjectUPDalpha(this.SelCursor, 1, 30); }
                if (this.SelTenmet == 2) { wTemp = CCommon.ObjectUPDalpha(this.SelCursor, -1, 5); }
                if (this.SelTenmet <= 0) { CCommon.ObjectUPDalpha(this.SelCursor, -1, 0); }
                if (wTemp > 0)
                {
                    this.SelTenmet++;
                    if (this.SelTenmet >= 3) { this.SelTenmet = 1; }
                }
            }
        }

        return wResult;
    }

    // InputActionの好みのアクションマップを有効化する(あとは細かのを取得出来うるように)
    private void inputActionFormat()
    {
        // Enables the MaouControls map of this object's PlayerInput, then looks up the six actions
        // in InputSystem.actions and enables them; the ?. calls let a missing action pass here.
        // Setting Chk_InputAction last stops Update from calling this again.
        GetComponent<PlayerInput>().actions.FindActionMap("MaouControls").Enable();
        this.act_Navigate = InputSystem.actions.FindAction("Navigate");
        this.act_EnterKey = InputSystem.actions.FindAction("Enter");
        this.act_CancelKey = InputSystem.actions.FindAction("Cancel");
        this.act_UserEdit = InputSystem.actions.FindAction("UserEdit");
        this.act_DebugCnt = InputSystem.actions.FindAction("DebugCnt");
        this.act_ScreenSize = InputSystem.actions.FindAction("ScreenSize");
        act_Navigate?.Enable();
        act_EnterKey?.Enable();
        act_CancelKey?.Enable();
        act_UserEdit?.Enable();
        act_ScreenSize?.Enable();

        // デバッグ関連のMAPはDebugSWで切り替えて入力可とする
        if (!CDataBase.DebugSW) { this.act_DebugCnt?.Disable(); }
        if (CDataBase.DebugSW) { this.act_DebugCnt?.Enable(); }

        CDataBase.Chk_InputAction = true;
    }
}
