/*
 * Scene component that feeds GridMgr from inspector values and scene objects, runs a search and
 * draws the result as gizmos. Test copies the settings into the singleton, rebuilds the obstacle
 * list from the children of obstacle and searches from start to target. Awake runs Test once on
 * startup. Outside play mode, OnDrawGizmos reruns it so the drawing follows objects moved in the
 * editor, then draws the enabled overlays.
 */
using UnityEngine;
using Answer.AStar;

namespace Answer.Demo
{
    public class PathDemo : MonoBehaviour
    {
        [Header("【实体对象】")]
        //这里使用Transform，而不是Vector3或其它类型，是为避免使用对象创建后际遇的变化，直接使用实体对象是为了能够实时同步目标
        //起点
        public Transform start;
        //终点
        public Transform target;
        //障碍物
        public Transform obstacle;

        [Header("【基本参数】")]
        //速度
        [Range(0.1f, 1.0f)] public float speed = 0.5f;
        //最小安全距离
        [Range(0.1f, 1.0f)] public float safeDistance = 0.6f;
        //障碍物的尺寸
        [Range(0.1f, 3f)] public float obstacleSize = 0.92f;
        //生成区域的偏移，到达斜向的界限时，减小偏移会导致路径太笔直而显得奇怪，建议不改动
        [Range(1, 5f)] public float drift = 3.0f;
        //开启会处理拐弯路线，由一段一段的折线段描述的方式改为用一段段小弧接着的曲线方式描述
        public bool useArc = true;

        [Header("【线框显示】")]
        //显示节点生成的区域
        public bool showGrid = true;
        //路线显示
        public bool showTrack = true;
        //路径显示
        public bool showPath = true;
        //被搜索的节点
        public bool showSearch = true;

        private void Awake()
        {
            //运行时输出搜索结果
            SearchResult<Vector3> result = Test();
            if (Application.isPlaying)
            {
                // The found flag and the point count are printed run together, for example True12.
                print(result.IsFind + result.Path.Count.ToString());
            }
        }

        /// <summary>
        /// SearchDir is not set here, so the singleton keeps whatever value it already holds.
        /// </summary>
        private SearchResult<Vector3> Test()
        {
            //设置安全距离
            GridMgr.Instance.SafeDistance = safeDistance;
            //设置障碍物尺寸
            GridMgr.Instance.ObstacleSize = obstacleSize;
            //设置偏移量
            GridMgr.Instance.Drift = drift;
            //使用圆弧轨迹代替拐弯的折现段
            GridMgr.Instance.UseArc = useArc;
            //清除旧数据
            GridMgr.Instance.ClearObstacleList();
            //设置障碍物，父物体由程序内部添加，此处的程序不存在创建障碍物的运行时，所以需要记录增删的同步，创建可用的运行时时可以每帧计算障碍物的增删同步
            for (int i = 0, imax = obstacle.childCount; i < imax; ++i)
            {
                // Only direct children become obstacles, and the list was cleared first, so
                // removed children do not linger.
                Transform child = obstacle.GetChild(i);
                GridMgr.Instance.AddObstacle(child);
            }
            //计算路径
            return GridMgr.Instance.FindPath(start.position, target.position);
        }

        public void OnDrawGizmos()
        {
            //未运行时同步
            if (!Application.isPlaying)
            {
                //搜索一下同步起点和终点的坐标
                Test();
            }
            //显示节点生成区域
            if (showGrid)
            {
                // In play mode no new search runs here, so the overlays show the most recent
                // result.
                GridMgr.Instance.ShowGrid();
            }
            //显示安全线
            if (showTrack)
            {
                GridMgr.Instance.ShowTrack();
            }
            //显示最终结果
            if (showPath)
            {
                //该显示是检索之后的结果
                GridMgr.Instance.ShowPath();
            }
            //显示搜索过的节点
            if (showSearch)
            {
                GridMgr.Instance.ShowSearch();
            }
        }
    }
}
