/*
 * Registers the app's Launch, Login and Main scenes and builds each one in code. A scene gets root
 * objects with their controller components, the children and widgets those controllers look up by
 * path or index, and the popup layer. Each scene builder creates its roots, lets the Build methods
 * add what their pages need, then calls Start, which wires everything, hides the pages and adds
 * ErrorTip text before activating the roots. Layout builds a portrait layout from "path:Widget"
 * strings, copies it as a hidden landscape layout and sets both into the owner's v_prefab and
 * h_prefab fields by reflection.
 */
using System;
using System.Linq;
using cn.sharesdk.unity3d;
using RenderHeads.Media.AVProVideo;
using SolleVel;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    /// <summary>The app's scenes: Launch (first), Login and Main.</summary>
    public static partial class Scenes
    {
        static partial void RegisterApp()
        {
            // Launch is registered under a plain name and the others under SceneName constants;
            // Program opens Launch when it is given no scene.
            UnityEngine.SceneManagement.SceneManager.Register("Launch", LaunchScene);
            UnityEngine.SceneManagement.SceneManager.Register(SceneName.LOGIN, LoginScene);
            UnityEngine.SceneManagement.SceneManager.Register(SceneName.MAIN, MainScene);
        }

        static void LaunchScene()
        {
            GameObject hotfix = Wiring.Root("GameHotfix", typeof(GameHotfix));
            GameObject v = Layout(hotfix, "HotfixBind_V", "Root/obj_Loading/text_LoadWord:Text", "Root/obj_Loading/loading:Image",
                "Root/obj_Progress/text_provalue_b:Text", "Root/obj_Progress/img_progress:Image",
                "Root/obj_Progress/img_progress/text_provalue_w:Text");
            // Only the portrait layout gets the loading message, because Layout already made the
            // landscape copy.
            v.transform.Find("Root/obj_Loading/text_LoadWord").GetComponent<Text>().text = "正在加载，请稍后！";
            Start(hotfix, Hints());
        }

        static void LoginScene()
        {
            GameObject login = Wiring.Root("Login", typeof(LoginStarter));
            // The LoginUI child gets a LoginUICtrl, which is stored in the starter's loginUI field
            // as a BaseUICtrl.
            login.GetComponent<LoginStarter>().loginUI = (BaseUICtrl)Wiring.Add(Wiring.Child(login.transform, "LoginUI"), typeof(LoginUICtrl));
            Wiring.Child(login.transform, "LoginUI/GetCheckCodeBtn", typeof(RawImage));
            BuildLogin(login.transform);
            Start(login, Hints());
        }

        static void MainScene()
        {
            // Each tab is built under this root before Start wires the roots.
            GameObject main = Wiring.Root("Main", typeof(UIMgr), typeof(GameStarter));
            BuildStore(main.transform);
            BuildCollection(main.transform);
            BuildMine(main.transform);
            BuildAr(main.transform);
            GameObject share = Wiring.Root("ShareSDKCtrl", typeof(ShareSDKCtrl), typeof(ShareSDK), typeof(MobSDK));
            // One Start call wires the main root, the popup layer, the share root and the capture
            // root together.
            Start(main, Hints(), share, Wiring.Root("RectTranCapture", typeof(RectTranCapture)));
            // The store is the page shown first: its goods are made while it opens.
            main.transform.Find("StoreUI").gameObject.SetActive(true);
        }

        // What each part of the app needs in its scene beyond the wiring rule (children read by index, widgets found by
        // path): the login page (Scenes.Login.cs), the store (Scenes.Store.cs), the collection (Scenes.Collection.cs),
        // the Mine tab (Scenes.Mine.cs), the AR page (Scenes.Ar.cs).
        static partial void BuildLogin(Transform login);
        static partial void BuildStore(Transform main);
        static partial void BuildCollection(Transform main);
        static partial void BuildMine(Transform main);
        static partial void BuildAr(Transform main);

        /// <summary>Children that the code reads by index: path0..pathN-1, each with a widget inside.</summary>
        static void Rows(Transform parent, string path, int count, Type widget)
        {
            // Example: path "Item", count 2 and widget Image give Item0/Image and Item1/Image;
            // with no widget the result is just Item0 and Item1.
            for (int i = 0; i < count; i++)
                Wiring.Child(parent, path + i + (widget == null ? "" : "/" + widget.Name), widget == null ? Type.EmptyTypes : new[] { widget });
        }

        /// <summary>Wires the roots, hides every page and item until it is opened, then starts them.</summary>
        static void Start(params GameObject[] roots)
        {
            // Pages are hidden before any root is activated, so their components are not enabled
            // when the roots become active.
            Wiring.Wire(roots);
            foreach (GameObject r in roots)
            {
                foreach (BaseUICtrl page in r.GetComponentsInChildren<BaseUICtrl>(true))
                    if (page.gameObject != r && page.transform.parent.name != "Templates") page.gameObject.SetActive(false);
                foreach (SolleVel.UI.ErrorTip tip in r.GetComponentsInChildren<SolleVel.UI.ErrorTip>(true))
                    Wiring.Child(tip.transform, "Text", typeof(Text));
            }
            foreach (GameObject r in roots) r.SetActive(true);
        }

        /// <summary>The popup layer with its portrait layout (HintsBind_V's paths) and its buttons.</summary>
        static GameObject Hints()
        {
            // The popup controller and the movie player component share this root.
            GameObject root = Wiring.Root("GameHints", typeof(GameHints), typeof(MediaPlayer));
            GameObject v = Layout(root, "HintsBind_V", "obj_popup/obj_copyCode/frame/text_code:Text",
                "obj_popup/obj_copyCode/btn_copy:Button", "obj_popup/obj_copyCode/btn_cancel:Button",
                "obj_popup/obj_select/text_content:Text", "obj_popup/obj_select/btn/obj_no:Button",
                "obj_popup/obj_select/btn/yes:Button", "obj_popup/obj_select/btn/yes/text_yes:Text",
                "obj_popup/obj_progress/BG/text_progressB:Text", "obj_popup/obj_progress/BG/img_progress:Image",
                "obj_popup/obj_progress/BG/img_progress/text_progressW:Text", "obj_popup/obj_progress/text_progressHint:Text",
                "obj_popup/obj_progress/obj_closeProgress:Button", "obj_popup/obj_inputPop/text_inputTitle:Text",
                "obj_popup/obj_inputPop/inpt_inputContent:InputField", "obj_popup/obj_inputPop/inpt_inputContent/text_inputHints:Text",
                "obj_popup/obj_inputPop/btn_inputConfirm:Button", "obj_popup/obj_inputPop/btn_inputConfirm/text_inputConfirm:Text",
                "obj_popup/obj_inputPop/btn_inputCancel:Button", "obj_hint/Image/text_hint:Text", "obj_loading",
                "obj_movie/movie/rimg_moviePreview:RawImage", "obj_movie/movie/obj_playerIcon", "obj_movie/movie/btn_movieClose:Button",
                "obj_movie/movie/text_movieProgress:Text");
            // The confirm label is set on the portrait layout only; the landscape copy keeps its
            // empty text.
            v.transform.Find("obj_popup/obj_select/btn/yes/text_yes").GetComponent<Text>().text = "确定";
            var hints = root.GetComponent<GameHints>();
            (string button, Action act)[] handlers =
            {
                ("obj_popup/obj_copyCode/btn_copy", hints.OnCopyShareCode), ("obj_popup/obj_copyCode/btn_cancel", hints.OnCancelCopy),
                ("obj_popup/obj_select/btn/yes", hints.OnConfirmSelect), ("obj_popup/obj_select/btn/obj_no", hints.OnCancelSelect),
                ("obj_popup/obj_progress/obj_closeProgress", hints.CloseProgressHint),
                ("obj_popup/obj_inputPop/btn_inputConfirm", hints.OnInputConfirm), ("obj_popup/obj_inputPop/btn_inputCancel", hints.OnCancelInput),
                ("obj_movie/movie/btn_movieClose", hints.CloseMovieView), ("obj_movie/movie/rimg_moviePreview", hints.SetMovieState),
            };
            // Each click calls the matching GameHints method. The Action is wrapped in a lambda so
            // it can serve as a click listener. Listeners go on the portrait layout only.
            foreach (var (button, act) in handlers)
                Wiring.Child(v.transform, button, typeof(Button)).GetComponent<Button>().onClick.AddListener(() => act());
            // The popup container, each of its panels, the hint, the loading view and the movie
            // view all start hidden until GameHints opens them.
            foreach (string hidden in new[] { "obj_popup", "obj_popup/obj_copyCode", "obj_popup/obj_select", "obj_popup/obj_progress",
                         "obj_popup/obj_inputPop", "obj_hint", "obj_loading", "obj_movie" })
                v.transform.Find(hidden).gameObject.SetActive(false);
            return root;
        }

        /// <summary>
        /// A DynamicBaseUI's portrait layout, built from the paths its bind finds ("path:Widget"), set as v_prefab; the
        /// landscape one (h_prefab) is a hidden copy of it.
        /// </summary>
        static GameObject Layout(GameObject owner, string name, params string[] paths)
        {
            // The portrait layout is a child of owner with the bind's name.
            GameObject v = Wiring.Child(owner.transform, name);
            foreach (string p in paths)
            {
                string[] part = p.Split(':');
                // The widget name after ':' is looked up among the types in Text's assembly. No
                // suffix, or a name that is not found, gives a plain object. Example:
                // "obj_hint/Image/text_hint:Text" creates that path with a Text on its last
                // object.
                Type widget = part.Length > 1 ? typeof(Text).Assembly.GetType("UnityEngine.UI." + part[1]) : null;
                Wiring.Child(v.transform, part[0], widget == null ? Type.EmptyTypes : new[] { widget });
            }
            // The copy is made after every widget exists, so both layouts have the same hierarchy;
            // HintsBind_V becomes HintsBind_H.
            GameObject h = UnityEngine.Object.Instantiate(v, owner.transform);
            h.name = name.Replace("_V", "_H");
            h.SetActive(false);
            // Every MonoBehaviour on owner gets both fields if it has them, and the others are
            // left as they are.
            foreach (MonoBehaviour ui in owner.GetComponents<MonoBehaviour>())
            {
                SetField(ui, "v_prefab", v);
                SetField(ui, "h_prefab", h);
            }
            return v;
        }

        static void SetField(object target, string name, object value)
        {
            // The walk goes up through the base types because DeclaredOnly sees only the fields
            // declared on each type, and private fields of a base class are found only this way;
            // the first match wins, and if no type has the field nothing is set.
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
                    | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
                if (f != null) { f.SetValue(target, value); return; }
            }
        }
    }
}
