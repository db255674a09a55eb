/*
 * Looks up obj_btngroup and its four buttons under the prefab's Bottom node. A missing node makes
 * Find return null and the next .gameObject or Find call throw; a node without a Button leaves
 * that field null.
 */
using UnityEngine.UI;
using UnityEngine;

namespace SolleVel
{
    public class HomeViewBind_V:HomeViewBind
    {
        public HomeViewBind_V(GameObject prefab) : base(prefab)
        {
        }

        public override void BindPrefab()
        {
            base.BindPrefab();
            obj_btngroup= prefab.transform.Find("Bottom").Find("obj_btngroup").gameObject;
            btn_home=prefab.transform.Find("Bottom").Find("obj_btngroup").Find("btn_home").GetComponent<Button>();
            btn_setting=prefab.transform.Find("Bottom").Find("obj_btngroup").Find("btn_setting").GetComponent<Button>();
            btn_shop=prefab.transform.Find("Bottom").Find("obj_btngroup").Find("btn_shop").GetComponent<Button>();
            btn_collection=prefab.transform.Find("Bottom").Find("obj_btngroup").Find("btn_collection").GetComponent<Button>();
        }
    }
}
