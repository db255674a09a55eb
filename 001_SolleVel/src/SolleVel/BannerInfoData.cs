/*
 * Carries the NextBanner list that BannerInfoCtrl.OnOpen turns into one image item per entry.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SolleVel
{
    public class BannerInfoData : IData
    {
        public List<NextBanner> texsArr;
        public BannerInfoData(List<NextBanner> texsArr)
        {
            this.texsArr = texsArr;
        }
    }
}
