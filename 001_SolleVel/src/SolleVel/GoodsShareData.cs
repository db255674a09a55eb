/*
 * Carries the goods image and name that GoodsShareCtrl.OnOpen puts on the share panel.
 */
using UnityEngine;

namespace SolleVel
{
    public class GoodsShareData:IData
    {
        public Texture2D tex;
        public string name;
        public GoodsShareData(Texture2D tex,string name)
        {
            this.tex = tex;
            this.name = name;
        }
    }
    
}
