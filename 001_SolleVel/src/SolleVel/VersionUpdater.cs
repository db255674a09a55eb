/*
 * Compares the running app version with the server's latest one to decide whether an update is
 * offered and whether it is mandatory. A null lastVersion leaves both flags false. System.Version
 * compares numerically, e.g. "1.2.3" is less than "1.10.0"; a parse failure is logged and leaves
 * both flags false. necessaryUpdate is true only when necessary equals "1", whatever needUpdate
 * is.
 */
using System;
using UnityEngine;

namespace SolleVel
{
    public class VersionUpdater
    {
        /// <summary>
        ///  判断是否需要进行更新
        /// </summary>
        /// <param name="data"></param>
        /// <param name="needUpdate"></param>
        /// <param name="necessaryUpdate"></param>
        private static void CheckUpdate(S2C_VersionLatest_Data.S2C_Data data, out bool needUpdate, out bool necessaryUpdate)
        {
            needUpdate = false;
            necessaryUpdate = false;

            if (data.lastVersion == null)
                return;

            try
            {
                Debug.Log("当前版本:"+Application.version + "...服务器最新版本:" + data.lastVersion.id);
                needUpdate = new Version(Application.version) < new Version(data.lastVersion.id);
            }
            catch (Exception e)
            {
                Debug.LogError("请检查版本号格式是否有误!" + e);
                return;
            }

            necessaryUpdate = (data.lastVersion.necessary.Equals("1"));
        }
    }
}
