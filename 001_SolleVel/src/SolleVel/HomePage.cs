/*
 * Concrete home view; both overrides only call into HomeViewDynamicUI and add no behaviour.
 */
using UnityEngine;
namespace SolleVel
{
    public class HomePage : HomeViewDynamicUI<HomePage>
    {
        public override void OnEnterUI()
        {
            base.OnEnterUI();
            
        }
        protected override void OnUpdate()
        {
            base.OnUpdate();
        }
    }
}
