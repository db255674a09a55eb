/*
 * Reply to config/points: a top-level pointList of point records, whose record type the
 * latest-configuration reply also uses.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZalreLin
{
    public class S2C_ConfigPoints_Data : BaseS2CProtoData
    {
        public List<S2C_pointData> pointList;

        //point
        public class S2C_pointData
        {
            public string id;
            public string name;
            public string remark;
            public string recognition;
        }
    }
}
