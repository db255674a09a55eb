using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using QFramework;
using SolleVel;

namespace Player
{
    /// <summary>The app's scripts that start on their own: QFramework's event example, GameLogin and the "Home" it loads.</summary>
    public static partial class Scenes
    {
        static partial void RegisterExamples()
        {
            SceneManager.Register("EventExample", EventExampleScene);
            SceneManager.Register("GameLogin", GameLoginScene);
            SceneManager.Register("Home", HomeScene);
        }

        // The sender sends "Hello World!" every frame; the receiver logs it until it is destroyed.
        static void EventExampleScene()
        {
            GameObject root = Wiring.Root("EventExample");
            Wiring.Child(root.transform, "Sender", typeof(EventSenderExample));
            Wiring.Child(root.transform, "Receiver", typeof(EventReceiverExample));
            Wiring.Fill(root);
        }

        // GameLogin with only its portrait layout (LoginBind_V's paths), as saved with staff selected. The masks cover the
        // tab that is not selected and switch to it when tapped; the login button calls LoginGame (Inspector wiring).
        // The scene is not filled: Wiring would give the unset h_prefab a blank layout, which the scene does not have.
        static void GameLoginScene()
        {
            GameObject root = Wiring.Root("GameLogin");
            var login = root.AddComponent<GameLogin>();
            Transform v = Wiring.Child(root.transform, "v_prefab").transform;
            GameObject staffMask = Wiring.Child(v, "Input/Tag/Staff /obj_staffMask", typeof(Button));
            GameObject agentMask = Wiring.Child(v, "Input/Tag/Agent/obj_agentMask", typeof(Button));
            Wiring.Child(v, "Input/Account/inpt_account", typeof(InputField));
            Wiring.Child(v, "Input/Passowrd/inpt_password", typeof(InputField));
            Wiring.Child(v, "Input/obj_jobId/inpt_jobId", typeof(InputField));
            GameObject err = Wiring.Child(v, "Input/text_err", typeof(Text));
            Wiring.Child(v, "tog_autoLogin", typeof(Toggle));
            GameObject btn = Wiring.Child(v, "btn_login", typeof(Button));
            staffMask.SetActive(false);
            err.SetActive(false);
            staffMask.GetComponent<Button>().onClick.AddListener(login.SwitchTypeToInternal);
            agentMask.GetComponent<Button>().onClick.AddListener(login.SwitchTypeToExternal);
            btn.GetComponent<Button>().onClick.AddListener(login.LoginGame);
            SetField(login, "v_prefab", v.gameObject);
            root.SetActive(true);
        }

        // HomePage with its portrait layout (HomeViewBind_V's paths): the bottom bar and its four buttons.
        static void HomeScene()
        {
            GameObject root = Wiring.Root("Home");
            var home = root.AddComponent<HomePage>();
            Transform v = Wiring.Child(root.transform, "v_prefab").transform;
            foreach (string b in new[] { "btn_home", "btn_setting", "btn_shop", "btn_collection" })
                Wiring.Child(v, "Bottom/obj_btngroup/" + b, typeof(Button));
            SetField(home, "v_prefab", v.gameObject);
            root.SetActive(true);
        }
    }
}
