/*
 * Binding built from h_prefab; its BindPrefab override only calls the base and adds no assignments
 * of its own.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
    public class HintsBind_H:HintsBind
    {
        public HintsBind_H(GameObject prefab) : base(prefab)
        {
        }

        public override void BindPrefab()
        {
            base.BindPrefab();
            
        }
    }
}
