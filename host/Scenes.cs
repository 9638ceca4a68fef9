// The scenes Unity would load from files: the boot scene and the Game scene's root objects, built in code.
using BELTELIO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    /// <summary>Inspector values of the boot scene's Launcher.</summary>
    public class BootOptions
    {
        /// <summary>
        /// PCUI defaults to on and 再入轮回Boss to 大圣残躯. No command-line flag sets 再入轮回Boss.
        /// </summary>
        public bool PCUI = true;
        public bool Biligame;
        public bool Debug;
        public bool 面板;
        public bool 测试入口;
        public Enum_Enemy 再入轮回Boss = Enum_Enemy.大圣残躯;
    }

    public static class Scenes
    {
        /// <summary>
        /// These paths are the keys for both RegisterBuilder and LoadScene.
        /// </summary>
        public const string Game = "Assets/_01_Scenes/Game.unity";
        public const string Boot = "Assets/_01_Scenes/Launcher.unity";

        /// <summary>Registers both scenes and loads the boot scene, as the player does at start.</summary>
        public static void Start(BootOptions options)
        {
            // The lambda captures the options, so the boot builder uses them whenever the boot
            // scene loads.
            SceneManager.RegisterBuilder(Boot, () => BuildBoot(options));
            SceneManager.RegisterBuilder(Game, BuildGame);
            // Loading Boot runs BuildBoot. BuildGame runs only when something later loads the Game
            // path.
            SceneManager.LoadScene(Boot);
        }

        /// <summary>Launcher with its progress bar and text; AudioManager with its three sources.</summary>
        static void BuildBoot(BootOptions options)
        {
            // The progress slider and text share one overlay canvas and are handed to the Launcher
            // below.
            var canvas = NewCanvas("Canvas");
            var slider = new GameObject("Slider_进度", typeof(RectTransform), typeof(Slider)).GetComponent<Slider>();
            slider.transform.SetParent(canvas.transform, false);
            var text = new GameObject("Text_进度", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
            text.transform.SetParent(canvas.transform, false);

            // The version label and the frame counter keep themselves across scenes (DontDestroyOnLoad in Awake).
            var version = NewCanvas("UI_版本号");
            version.AddComponent<CanvasGroup>();
            new GameObject("Text_版本号", typeof(RectTransform), typeof(Text)).transform.SetParent(version.transform, false);
            version.AddComponent<UI_版本号>();
            var fps = NewCanvas("UI_帧率");
            var fpsText = new GameObject("Text_帧率", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
            fpsText.transform.SetParent(fps.transform, false);
            fps.AddComponent<UI_帧率>()._Text_帧率 = fpsText;

            var audio = new GameObject("AudioManager");
            // AudioManager's object stays inactive while its sources are added and assigned. Its
            // Awake and OnEnable then run on activation with all three fields already set.
            audio.SetActive(false);
            var am = audio.AddComponent<AudioManager>();
            am._AudioS_BGM = audio.AddComponent<AudioSource>();
            // Only the BGM source loops. The UI and SFX sources keep their default settings.
            am._AudioS_BGM.loop = true;
            am._AudioS_UISFX = audio.AddComponent<AudioSource>();
            am._AudioS_SFX = audio.AddComponent<AudioSource>();
            audio.SetActive(true);

            var go = new GameObject("Launcher");
            // As with AudioManager, the Launcher's fields are set while its object is inactive, so
            // its Awake sees the chosen options.
            go.SetActive(false);
            var launcher = go.AddComponent<Launcher>();
            launcher._Slider_进度 = slider;
            launcher._Text_进度 = text;
            launcher._mPCUI = options.PCUI;
            launcher._mbiligame = options.Biligame;
            launcher._m开启Debug = options.Debug;
            launcher._m开启面板 = options.面板;
            launcher._m开启测试入口 = options.测试入口;
            launcher._mEnemy_再入轮回Boss = options.再入轮回Boss;
            // The camera offset is fixed at (0, 3) for every run.
            launcher._m镜头偏移 = new Vector2(0, 3);
            go.SetActive(true);
        }

        /// <summary>GameManager, UIManager on a screen-space canvas with an EventSystem, MapManager, CameraController with the main camera.</summary>
        static void BuildGame()
        {
            new GameObject("GameManager").AddComponent<GameManager>();
            new GameObject("MapManager").AddComponent<MapManager>();

            var camRoot = new GameObject("CameraController");
            // The controller stays inactive until the camera child and _Tsf_CameraPos are in
            // place.
            camRoot.SetActive(false);
            var cc = camRoot.AddComponent<CameraController>();
            // The MainCamera tag lets Camera.main find this camera; Show reads its position that
            // way.
            var cam = new GameObject("Main Camera") { tag = "MainCamera" };
            cam.transform.SetParent(camRoot.transform, false);
            var camera = cam.AddComponent<Camera>();
            camera.orthographic = true;
            cc._Tsf_CameraPos = camRoot.transform;
            camRoot.SetActive(true);

            var canvas = NewCanvas("UIManager");
            // UIManager is added while its canvas is inactive and starts only when the canvas is
            // switched on.
            canvas.SetActive(false);
            canvas.AddComponent<UIManager>();
            canvas.SetActive(true);
            new GameObject("EventSystem").AddComponent<EventSystem>();
        }

        /// <summary>
        /// Makes a screen-space overlay canvas. The GraphicRaycaster lets its UI receive pointer
        /// events.
        /// </summary>
        static GameObject NewCanvas(string name)
        {
            var go = new GameObject(name, typeof(RectTransform));
            go.AddComponent<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;
            go.AddComponent<CanvasScaler>();
            go.AddComponent<GraphicRaycaster>();
            return go;
        }
    }
}
