// The player (stand-in for Unity's runtime, not the engine): builds the scene that the scripts
// look up, calls Start once and Update once a frame as Unity does, presses keys for one frame and
// shows the screen as text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;

public class MaouPlayer
{
    /// <summary>Frames run after each key, enough for the fades to finish.</summary>
    public const int FramesPerKey = 150;

    static readonly Dictionary<string, Vector2> Arrows = new Dictionary<string, Vector2>
    {
        { "up", new Vector2(0f, 1f) }, { "down", new Vector2(0f, -1f) },
        { "left", new Vector2(-1f, 0f) }, { "right", new Vector2(1f, 0f) },
    };

    /// <summary>The keys a user has, by name.</summary>
    public static readonly string[] Keys = { "up", "down", "left", "right", "z", "x", "e", "f", "d" };

    readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();

    /// <summary>A new launch: the scene is built, and UserData goes under workDir.</summary>
    public MaouPlayer(string workDir)
    {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        UnityEngine.Object.UnloadAll();
        Application.dataPath = Path.Combine(Path.GetFullPath(workDir), "Maou_Data");
        BuildScene();
    }

    void BuildScene()
    {
        // 入力アクション
        InputActionAsset asset = new InputActionAsset();
        InputActionMap map = new InputActionMap("MaouControls");
        asset.actionMaps.Add(map);
        InputAction nav = map.AddAction("Navigate");
        foreach (KeyValuePair<string, Vector2> a in Arrows) { nav.AddBinding(a.Key, a.Value); }
        map.AddAction("Enter").AddBinding("z");
        map.AddAction("Cancel").AddBinding("x");
        map.AddAction("UserEdit").AddBinding("e");
        map.AddAction("ScreenSize").AddBinding("f");
        map.AddAction("DebugCnt").AddBinding("d");
        InputSystem.actions = asset;

        GameObject main = new GameObject("Script_Main");
        Add<CMain>(main);
        main.AddComponent<PlayerInput>().actions = asset;
        GameObject sub = new GameObject("Script_Sub");
        Add<CSub>(sub);
        Add<CShopKanri>(sub);
        Add<CItemKanri>(sub);
        Add<CFieldKanri>(sub);
        Add<CBattle>(sub);
        Add<COpening_Ending>(sub);
        Add<CSoundKanri>(new GameObject("Script_Sound"));

        foreach (string n in new[] { "Title_Image", "Title_Back", "Title_Logo1", "Title_Logo2", "Title_Sel", "Title_Sel2",
            "Title_SelBase", "Title_Cursor", "PrologueFr", "PrologHpFr", "MonsImage_Frm", "MonsImage", "ItemStatus_Frm", "ItemStatus" })
        {
            Sprite(n).enabled = false;
        }
        Sprite("BackImage");
        Sprite("Cursor");
        // 枠は文字より先に作る(色の変更は最初の枠を見本にする)
        foreach (string n in new[] { "Status_Frm", "Command_Frm", "Message_Frm" }) { Sprite(n).gameObject.tag = "UI_Frm"; }

        List<string> uiTexts = new List<string> { "STitleTx" };
        for (int i = 1; i <= 5; i++) { uiTexts.Add("PCSta" + i + "_Tx"); }
        for (int i = 1; i <= 9; i++) { uiTexts.Add("Com" + i + "_Tx"); }
        uiTexts.Add("MsgTx");
        uiTexts.Add("HelpTx");
        foreach (string n in uiTexts) { Text(n).gameObject.tag = "UI_Txt"; }
        foreach (string n in new[] { "TitleVer_Tx", "PrologueTx", "PrologHpTx", "ItemStatus_Tx", "DebugTx" }) { Text(n).enabled = false; }

        foreach (string n in new[] { "BGMKanri", "SEKanri" })
        {
            GameObject prefab = new GameObject(n);
            prefab.AddComponent<AudioSource>();
            Resources.AddPrefab("Prefab/" + n, prefab);
        }
    }

    void Add<T>(GameObject go) where T : MonoBehaviour, new() { scripts.Add(go.AddComponent<T>()); }

    static SpriteRenderer Sprite(string name) { return new GameObject(name).AddComponent<SpriteRenderer>(); }

    static TextMeshProUGUI Text(string name) { return new GameObject(name).AddComponent<TextMeshProUGUI>(); }

    static void Call(MonoBehaviour script, string method)
    {
        // Unlike Unity, which calls Start and Update only on enabled behaviours, this stub never
        // checks enabled, so every listed script is called.
        MethodInfo m = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (m == null) { return; }
        try
        {
            m.Invoke(script, null);
        }
        catch (TargetInvocationException e)
        {
            // Unity logs the exception and goes on with the next frame
            Console.Error.WriteLine(e.InnerException);
        }
    }

    public void Start()
    {
        foreach (MonoBehaviour s in scripts) { Call(s, "Start"); }
    }

    public void Frame()
    {
        Time.frameCount++;
        // Only the scripts added in BuildScene get Start and Update here. A MonoBehaviour the game
        // adds later gets neither, unlike in Unity.
        foreach (MonoBehaviour s in scripts) { Call(s, "Update"); }
        InputSystem.Update();
    }

    public void Frames(int count)
    {
        for (int i = 0; i < count; i++) { Frame(); }
    }

    /// <summary>Presses the key for one frame, then lets the scene settle.</summary>
    public void Key(string key, int frames = FramesPerKey)
    {
        InputSystem.Press(key);
        Frames(frames);
    }

    static bool Visible(GameObject go, out string text)
    {
        text = null;
        SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
        if (sr && sr.enabled && sr.color.a > 0f) { text = sr.sprite ? go.name + "(" + sr.sprite.name + ")" : go.name; return true; }
        TextMeshProUGUI tmp = go.GetComponent<TextMeshProUGUI>();
        if (tmp && tmp.enabled && tmp.color.a > 0f && tmp.text != "") { text = tmp.text; return true; }
        return false;
    }

    /// <summary>The screen as text: size, music, sprites, then each visible text.</summary>
    public string Screen()
    {
        StringBuilder sb = new StringBuilder();
        AudioSource bgm = GameObject.Find("BGMKanri")?.GetComponent<AudioSource>();
        sb.Append("== " + UnityEngine.Screen.width + "x" + UnityEngine.Screen.height + " " + UnityEngine.Screen.fullScreenMode);
        sb.AppendLine(" | BGM: " + (bgm && bgm.isPlaying ? bgm.clip.name : "-") + " ==");

        List<string> sprites = new List<string>();
        float csrY = GameObject.Find("Title_Cursor").transform.position.y;
        foreach (GameObject go in GameObject.All)
        {
            if (!go.GetComponent<SpriteRenderer>() || !Visible(go, out string s)) { continue; }
            // タイトルの選択肢はカーソルに近いほうに印
            if (go.name.StartsWith("Title_Sel") && go.name != "Title_SelBase" && Math.Abs(go.transform.position.y - csrY) < 0.2f) { s = "▶" + s; }
            sprites.Add(s);
        }
        sb.AppendLine("画像: " + string.Join(" ", sprites));

        GameObject cursor = GameObject.Find("Cursor");
        int row = Visible(cursor, out _) ? (int)Math.Round((1.925f - cursor.transform.position.y) / 0.85f) : -1;
        foreach (GameObject go in GameObject.All)
        {
            if (!go.GetComponent<TextMeshProUGUI>() || !Visible(go, out string t)) { continue; }
            if (go.name.StartsWith("Com"))
            {
                int r = go.name[3] - '1';
                sb.AppendLine((r == row ? " ▶ " : "   ") + t);
                continue;
            }
            sb.AppendLine("[" + go.name + "] " + t.Replace("\n", "\n    "));
        }
        return sb.ToString();
    }
}
