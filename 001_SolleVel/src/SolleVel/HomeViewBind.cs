/*
 * References to a button group and its home, setting, shop and collection buttons, assigned by
 * HomeViewBind_V's BindPrefab.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
    public class HomeViewBind:DynamicBaseBinding
    {
        public GameObject obj_btngroup;
        public Button btn_home;
        public Button btn_setting;
        public Button btn_shop;
        public Button btn_collection;
        
        public HomeViewBind(GameObject prefab) : base(prefab)
        {
        }
    }
}
