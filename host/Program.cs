// The host: starts the game as Unity would, runs the player loop and reads one command a line from stdin.
// Commands: wait S | press KEY | down KEY | up KEY | hold KEY S | click NAME | drag NAME VALUE | touch NAME DX DY S | show | quit
// It decides no game logic: it presses keys, clicks UI objects and prints what the screen holds.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using BELTELIO;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Controls;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Drives the game from standard input: Main boots the scenes, Run turns each line into key,
    /// pointer or frame steps, and Show prints the current screen. All game time passes through
    /// PlayerLoop.Frame calls made with FrameTime.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// The fixed step for every frame. Wait counts its duration in frames of this length, and
        /// "press", "down", "up" and the other input commands wait two of them.
        /// </summary>
        public const float FrameTime = 1f / 60f;

        /// <summary>
        /// Builds BootOptions from the flags and loads the boot scene. Then it runs commands until
        /// input ends or one of them ends the session. It always returns 0.
        /// </summary>
        public static int Main(string[] args)
        {
            Console.OutputEncoding = Encoding.UTF8;
            var options = new BootOptions
            {
                PCUI = !args.Contains("--mobile"),
                Biligame = args.Contains("--biligame"),
                Debug = args.Contains("--debug"),
                面板 = args.Contains("--panel"),
                测试入口 = args.Contains("--test-entry"),
            };
            Scenes.Start(options);
            // One frame runs before the first command is read, so the boot scene's objects have
            // started by then.
            PlayerLoop.Frame(FrameTime);

            string line;
            // The loop ends when ReadLine returns null at the end of input, or when Run returns
            // false.
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                // Blank lines and lines starting with # are skipped. They run no frames and print
                // no requests.
                if (line.Length == 0 || line.StartsWith("#")) continue;
                try
                {
                    if (!Run(line)) break;
                }
                catch (Exception e)
                {
                    // A failing command prints "! line: message" and the session goes on. Examples
                    // are a bad number, an unknown key or a missing argument. Frames it had
                    // already run stay run.
                    Console.WriteLine($"! {line}: {e.Message}");
                }
                // Requests are printed after every command that was run, including one that threw.
                PrintRequests();
            }
            // If the game has not asked to quit by the end of input, quit is requested here, and
            // the last PrintRequests reports it. _printedQuit keeps "> Quit" from being printed
            // twice.
            if (!Application.QuitRequested) Application.Quit();
            PrintRequests();
            return 0;
        }

        /// <summary>Runs one command; false ends the session.</summary>
        public static bool Run(string line)
        {
            // The line splits into at most two parts, so the argument keeps its inner spaces.
            // "click Button 开始" gives cmd "click" and arg "Button 开始". Main has already trimmed
            // the line and dropped empty ones, so parts[0] always exists.
            var parts = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            string cmd = parts[0].ToLowerInvariant(), arg = parts.Length > 1 ? parts[1].Trim() : "";
            switch (cmd)
            {
                // Numbers are parsed with the invariant culture, so "0.5" always means one half,
                // whatever the system locale.
                case "wait": Wait(float.Parse(arg, CultureInfo.InvariantCulture)); break;
                // The key is held for two frames and then released for two, so the game sees the
                // press and the release in separate frames.
                case "press": Key(arg).Set(true); Wait(FrameTime * 2); Key(arg).Set(false); Wait(FrameTime * 2); break;
                // "down" and "up" leave the key in that state. The two frames let the game read
                // the change.
                case "down": Key(arg).Set(true); Wait(FrameTime * 2); break;
                case "up": Key(arg).Set(false); Wait(FrameTime * 2); break;
                case "hold":
                    {
                        // a[0] is the key and a[1] the seconds; further tokens are ignored. With
                        // the seconds missing, a[1] throws, and Main reports the error.
                        var a = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                        Key(a[0]).Set(true);
                        Wait(float.Parse(a[1], CultureInfo.InvariantCulture));
                        Key(a[0]).Set(false);
                        Wait(FrameTime * 2);
                        break;
                    }
                case "click":
                    // A click that fails prints UIPointer.Problem. The two frames still run.
                    if (!UnityEngine.EventSystems.UIPointer.Click(arg)) Console.WriteLine($"! click {arg}: {UnityEngine.EventSystems.UIPointer.Problem}");
                    Wait(FrameTime * 2);
                    break;
                case "drag":
                    {
                        // The value is taken after the last space, so the slider name may hold
                        // spaces: "Slider 音乐 0.3" gives the name "Slider 音乐" and the value 0.3.
                        // With no space, i is -1 and Substring throws, which Main reports.
                        int i = arg.LastIndexOf(' ');
                        string name = arg.Substring(0, i).Trim();
                        if (!UnityEngine.EventSystems.UIPointer.DragSlider(name, float.Parse(arg.Substring(i + 1), CultureInfo.InvariantCulture))) Console.WriteLine($"! drag {name}: {UnityEngine.EventSystems.UIPointer.Problem}");
                        Wait(FrameTime * 2);
                        break;
                    }
                case "touch":
                    {
                        // press on the object, move the pointer DX DY screen pixels from it, hold S seconds, release
                        var a = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                        // The last three tokens are DX, DY and S, and all tokens before them form
                        // the name. "Btn A 10 0 1" gives the name "Btn A", offset (10, 0) and 1
                        // second. With exactly three tokens, the name is empty.
                        string name = string.Join(" ", a.Take(a.Length - 3));
                        var offset = new Vector2(float.Parse(a[^3], CultureInfo.InvariantCulture), float.Parse(a[^2], CultureInfo.InvariantCulture));
                        float seconds = float.Parse(a[^1], CultureInfo.InvariantCulture);
                        var go = UnityEngine.EventSystems.UIPointer.Find(name);
                        // The object must be found and the press accepted. Otherwise the problem
                        // is printed and there is no release and no wait.
                        if (go == null || !UnityEngine.EventSystems.UIPointer.Down(name)) { Console.WriteLine($"! touch {name}: {UnityEngine.EventSystems.UIPointer.Problem}"); break; }
                        // The drag target is the object's transform position plus the offset. A
                        // zero offset sends no drag, so the touch stays where it was pressed.
                        if (offset != Vector2.zero) UnityEngine.EventSystems.UIPointer.Drag((Vector2)go.transform.position + offset);
                        Wait(seconds);
                        UnityEngine.EventSystems.UIPointer.Up();
                        Wait(FrameTime * 2);
                        break;
                    }
                // "show" runs no frames, so two shows in a row print the same state apart from
                // exceptions already reported.
                case "show": Console.Write(Show()); break;
                case "quit": Application.Quit(); return false;
                default: Console.WriteLine($"! unknown command: {cmd}"); break;
            }
            // After any other command, the session also ends if the game asked to quit during that
            // command's frames.
            return !Application.QuitRequested;
        }

        public static void Wait(float seconds)
        {
            // Whole frames run while t is below seconds minus 1e-5. The small margin stops float
            // build-up from adding a frame. 0.05 s runs 3 frames, 0.02 s runs 2, and 0 or a
            // negative value runs none.
            for (float t = 0; t < seconds - 1e-5f; t += FrameTime) PlayerLoop.Frame(FrameTime);
        }

        /// <summary>A keyboard key by name (Space, A, Escape, …) or a gamepad control path under &lt;Gamepad&gt;/.</summary>
        public static ButtonControl Key(string name)
        {
            // A keyboard Key name is tried first, ignoring case, so a name that is also a gamepad
            // control means the key. Otherwise "<Gamepad>/" + name must resolve to a
            // ButtonControl, such as "buttonSouth".
            if (Enum.TryParse<UnityEngine.InputSystem.Key>(name, true, out var k)) return Keyboard.current[k];
            if (InputSystem.FindControl("<Gamepad>/" + name) is ButtonControl b) return b;
            throw new ArgumentException($"no key or gamepad button '{name}'");
        }

        /// <summary>
        /// The count of PlayerLoop.Exceptions that Show has already printed, so each show lists
        /// only new ones.
        /// </summary>
        static int _printedExceptions;
        /// <summary>
        /// The index of the next entry in Application.OpenedURLs to print, so each URL is printed
        /// once and in order.
        /// </summary>
        static int _printedUrls;
        static bool _printedQuit;
        static void PrintRequests()
        {
            // Prints "> OpenURL" for every URL opened since the last call.
            for (; _printedUrls < Application.OpenedURLs.Count; _printedUrls++) Console.WriteLine($"> OpenURL {Application.OpenedURLs[_printedUrls]}");
            if (Application.QuitRequested && !_printedQuit) { Console.WriteLine("> Quit"); _printedQuit = true; }
        }

        /// <summary>What the screen holds: UI state, audio, camera, visible panels with texts and buttons, map, player, enemies near it, new exceptions.</summary>
        public static string Show()
        {
            var sb = new StringBuilder();
            // Each part of the report is left out when its object cannot be found. Only the scene
            // header is always printed.
            var ui = UnityEngine.Object.FindObjectOfType<UIManager>();
            string scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
            sb.AppendLine($"scene: {scene}  time: {Time.time:F1}s  timeScale: {Time.timeScale}");
            if (ui != null) sb.AppendLine($"UI state: {ui._当前状态_只读}");
            // The BGM clip name is shown only while the BGM source is playing; otherwise "-" is
            // shown.
            if (UnityEngine.Object.FindObjectOfType<AudioManager>() is AudioManager am) sb.AppendLine($"audio: BGM {(am._AudioS_BGM.isPlaying ? am._AudioS_BGM.clip?.name : "-")}  music volume {am._AudioS_BGM.volume:F2}  SFX volume {am._AudioS_SFX.volume:F2} (UI {am._AudioS_UISFX.volume:F2})");
            if (Camera.main is Camera cam) sb.AppendLine($"camera: ({cam.transform.position.x:F1}, {cam.transform.position.y:F1})");
            // Only root canvases and world-space canvases start a walk. A nested screen-space
            // canvas is printed as part of its root's tree, so it is not printed twice.
            foreach (var canvas in UnityEngine.Object.FindObjectsOfType<Canvas>())
                if (canvas.transform.parent == null || canvas.renderMode == RenderMode.WorldSpace) Panel(canvas.transform, 0, sb);

            MapController map = null;
            // A throw from the map lookup leaves map null, so the map line is left out and the
            // rest of the report still prints.
            try { map = UnityEngine.Object.FindObjectOfType<MapManager>()?.F_得到当前地图(); } catch (Exception) { }
            if (map != null) sb.AppendLine($"map: {map._MapID} {MyDataManager.Instance._SOData_Map?.F_Map_ID_Get_Name(map._MapID)}");
            // For each boss spawner, the line gives: whether the boss is beaten, whether the
            // portal and chest are active, how many exits of the current map are locked and not
            // unlocked, and a 精魄's position or "-".
            foreach (var g in UnityEngine.Object.FindObjectsOfType<C_Boss生成器>()) sb.AppendLine($"  boss {g._BossName}: beaten {MyDataManager.Instance.F_判断Boss是否已经击败((int)g._BossName)}  portal {g._传送区域_筋斗云_Boss?.gameObject.activeSelf}  chest {g._C_宝箱_Boss?.gameObject.activeSelf}  exits locked {map?._List_传送区域.Count(d => d._已上锁 && !d._已上锁_解锁)}  spirit {(UnityEngine.Object.FindObjectOfType<C_精魄>() is C_精魄 sp ? (Vector2)sp.transform.position : "-")}");
            var pc = UnityEngine.Object.FindObjectOfType<PlayerController>();
            // The player, enemy and special-scene lines appear only while the player object is
            // active in the hierarchy.
            if (pc != null && pc.gameObject.activeInHierarchy)
            {
                var d = pc._Data;
                Vector2 p = pc.transform.position;
                sb.AppendLine($"player: {pc._FSM.currStateName} at ({p.x:F1}, {p.y:F1})  HP {d._Curr生命:F0}/{d._CurrMax生命:F0}  mana {d._Curr法力:F0}/{d._Max法力:F0}  stamina {d._Curr气力:F0}/{d._Max气力:F0}  charge {d._Curr蓄力:F0}  wine {d._Curr酒}  level {d._Curr等级}");
                // 修行点 is the player level minus the skill points already used. Level 10 with 7
                // used shows 3.
                sb.AppendLine($"  beans {d._Curr豆子}  exp {MyDataManager.Instance._Data_SL._Player经验:F0}/{d._mMax下一级所需经验:F0}  修行点 {MyDataManager.Instance._Data_SL._Player等级 - MyDataManager.Instance._Data_SL._Player_LevelInfo._已用技能点数}");
                foreach (var e in UnityEngine.Object.FindObjectsOfType<EnemyAI_Base>())
                {
                    Vector2 ep = e.transform.position;
                    // Enemies more than 30 units from the player are left out.
                    if (Vector2.Distance(ep, p) > 30) continue;
                    // An enemy without _Data is printed with its name and position only.
                    if (e._Data == null) { sb.AppendLine($"  {e.name} at ({ep.x:F1}, {ep.y:F1})"); continue; }
                    sb.AppendLine($"  enemy {e.name}: {e._FSM.currStateName} at ({ep.x:F1}, {ep.y:F1})  HP {e._Data._Curr生命:F0}/{e._Data._MaxHP:F0}" + (e is EnemyAI_青蝠 b && b._飞_高 ? "  high" : ""));
                }
                foreach (var g in UnityEngine.Object.FindObjectsOfType<EnemyAI_大呱呱6>()) sb.AppendLine($"  {g.name}: 金身 {g._是二阶段}");
                // A pillar is marked "broken" when dead. It is marked as having 沙国王 on top when
                // 沙国王's current pillar is this one and 沙国王 is not on the ground.
                foreach (var z in UnityEngine.Object.FindObjectsOfType<Enemy_不济谷柱子>()) sb.AppendLine($"  pillar {z.name} at ({z.transform.position.x:F1}, {z.transform.position.y:F1})" + (z._Is死亡 ? " broken" : "") + (UnityEngine.Object.FindObjectOfType<EnemyAI_沙国王>() is EnemyAI_沙国王 k && k._当前柱子 == z && !k._在地面 ? " (沙国王 on top)" : ""));
                foreach (var j in UnityEngine.Object.FindObjectsOfType<C_精魄>()) sb.AppendLine($"  精魄 {j._解锁精魄ID} at ({j.transform.position.x:F1}, {j.transform.position.y:F1})" + (MyDataManager.Instance.F_判断精魄是否已经解锁(j._解锁精魄ID) ? " (taken)" : ""));
                foreach (var c in UnityEngine.Object.FindObjectsOfType<NPCAI_同伴>()) sb.AppendLine($"  companion {c.name} at ({c.transform.position.x:F1}, {c.transform.position.y:F1})");
                // Time left is clamped at 0 because the countdown can go below zero. The arrow
                // count includes every C_弹道 in the scene.
                if (UnityEngine.Object.FindObjectOfType<C_打飞机>() is C_打飞机 f) sb.AppendLine($"  飞机大战: {Mathf.Max(f._剩余时间, 0):F1}s left  exit door {(f._出口.activeSelf ? "shown" : "hidden")}  arrows {UnityEngine.Object.FindObjectsOfType<C_弹道>().Length}");
                // Lists up to five platforms, highest first. They lie between 12 units below and 1
                // unit above the player, have an enabled solid collider and are not enemies. Type
                // names are shortened: "C_平台_X" shows as "X" and "C_平台" as "普通".
                if (UnityEngine.Object.FindObjectOfType<C_是马楼就下地狱100层>() is C_是马楼就下地狱100层 h) sb.AppendLine($"  hell: camera y {CameraController.Instance._Camera.transform.position.y:F1}  floor {(h._是马楼就下地狱100层_底部.gameObject.activeSelf ? (Vector2)h._是马楼就下地狱100层_底部.transform.position : "-")}  below: " + string.Join(" ", UnityEngine.Object.FindObjectsOfType<C_平台>().Where(q => q.GetComponent<EnemyAI_Base>() == null && q.transform.position.y < p.y + 1 && q.transform.position.y > p.y - 12 && q.GetComponents<Collider2D>().Any(k => k.enabled && !k.isTrigger)).OrderByDescending(q => q.transform.position.y).Take(5).Select(q => $"{q.GetType().Name.Replace("C_平台_", "").Replace("C_平台", "普通")}({q.transform.position.x:F1}, {q.transform.position.y:F1})")));
            }
            // New exceptions are grouped by type and message. A group shows its count when above
            // one, plus the first stack-trace line of its first exception.
            var fresh = PlayerLoop.Exceptions.Skip(_printedExceptions).GroupBy(e => $"{e.GetType().Name}: {e.Message}");
            foreach (var g in fresh) sb.AppendLine($"exception: {g.Key}" + (g.Count() > 1 ? $" (x{g.Count()})" : "") + $"\n    {g.First().StackTrace?.Split('\n').FirstOrDefault()?.Trim()}");
            // Marks every exception recorded so far as printed.
            _printedExceptions = PlayerLoop.Exceptions.Count;
            return sb.ToString();
        }

        /// <summary>Prints a UI object and its visible children: texts, buttons, sliders, toggles, joysticks, touch buttons, fills.</summary>
        static void Panel(Transform t, int depth, StringBuilder sb)
        {
            // An inactive object or one with zero x scale is skipped together with its whole
            // subtree.
            if (!t.gameObject.activeInHierarchy || t.localScale.x == 0) return;
            var cg = t.GetComponent<CanvasGroup>();
            // A CanvasGroup with alpha at or below 0.01 counts as hidden, and its subtree is
            // skipped.
            if (cg != null && cg.alpha <= 0.01f) return;
            var parts = new List<string>();
            // Newlines in text are replaced by spaces, so each object stays on one output line.
            if (t.GetComponent<Text>() is Text tx && tx.enabled && !string.IsNullOrWhiteSpace(tx.text)) parts.Add($"\"{tx.text.Replace("\n", " ")}\"");
            if (t.GetComponent<Button>() is Button b) parts.Add(b.interactable ? "[button]" : "[button, disabled]");
            if (t.GetComponent<Slider>() is Slider s) parts.Add($"[slider {s.value:F2}]");
            if (t.GetComponent<Toggle>() is Toggle tg) parts.Add($"[toggle {(tg.isOn ? "on" : "off")}]");
            if (t.GetComponent<Joystick>() != null) parts.Add("[joystick]");
            if (t.GetComponent<MyButton>() != null) parts.Add("[touch button]");
            if (t.GetComponent<Image>() is Image im && im.type == Image.Type.Filled) parts.Add($"[fill {im.fillAmount:F2}]");
            if (cg != null) parts.Add($"[panel{(cg.interactable ? "" : ", not interactable")}]");
            // An object with nothing to report is printed only at depth 0, so every canvas root
            // shows. Its children are still walked either way. Indentation is two spaces per
            // level.
            if (parts.Count > 0 || depth == 0) sb.AppendLine(new string(' ', depth * 2) + t.name + " " + string.Join(" ", parts));
            foreach (Transform c in t) Panel(c, depth + 1, sb);
        }
    }
}
