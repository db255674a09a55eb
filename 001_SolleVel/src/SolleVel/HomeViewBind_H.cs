/*
 * Binding built from h_prefab; its BindPrefab override only calls the base, assigning no buttons.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
    public class HomeViewBind_H:HomeViewBind
    {
        public HomeViewBind_H(GameObject prefab) : base(prefab)
        {
        }

        public override void BindPrefab()
        {
            base.BindPrefab();
            
        }
    }
}
