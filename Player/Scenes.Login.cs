using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        // The agreement toggle's two sprites are held by two hidden images (CheckImg, UnCheckImg); the toggle starts
        // unchecked with the UnCheck sprite.
        static partial void BuildLogin(Transform login)
        {
            Image check = Wiring.Child(login, "LoginUI/CheckImg", typeof(Image)).GetComponent<Image>();
            Image uncheck = Wiring.Child(login, "LoginUI/UnCheckImg", typeof(Image)).GetComponent<Image>();
            check.sprite = Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f));
            check.sprite.name = "Check";
            uncheck.sprite = Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f));
            uncheck.sprite.name = "UnCheck";
            check.gameObject.SetActive(false);
            uncheck.gameObject.SetActive(false);
            Wiring.Child(login, "LoginUI/ConfirmToggle", typeof(Toggle)).GetComponent<Image>().sprite = uncheck.sprite;
        }
    }
}
