/*
 * Menu bar button that recolours its label for the selected and deselected states. The Text
 * property finds the first child Text on first use and caches it. If none exists, it searches
 * again and logs an error on every read, and both colour methods do nothing.
 */
using SolleVel;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 菜单栏按钮
/// </summary>
public class MenuBtn : SelectableBtn
{
    //菜单按钮里的文本组件
    Text text;
    Text Text
    {
        get
        {
            if (text == null)
            {
                text = GetComponentInChildren<Text>();
                if (text == null)
                    Debug.LogError("按钮[" + gameObject.name + "]下找不到Text组件！");
            }
            return text;
        }
        set
        {
            text = value;
        }
    }
    //按钮处于被选择状态的颜色
    [SerializeField]
    Color selectedColor;
    //按钮处于未被选择状态的颜色
    [SerializeField]
    Color deselectedColor;



    //按钮文字变成被选择状态
    public void ChangeTextColor2Selected()
    {
        if (Text == null)
            return;
        Text.color = selectedColor;
    }
    //按钮文字变成未选择被选择状态
    public void ChangeTextColor2Deselected()
    {
        if (Text == null)
            return;
        Text.color = deselectedColor;
    }

}
