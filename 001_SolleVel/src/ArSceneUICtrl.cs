/*
 * Runs the AR placement screen. On open it turns on the AR session and plane detection, loads the
 * theme's AR file by id, and spawns a ground marker. Update moves that marker each frame to where
 * a centre-screen ray hits a Ground-tagged collider. Tapping the marker places the theme model in
 * one of two modes, chosen by the file's interaction setting. mTouchTheme is the shared switch:
 * once a model is placed it stops marker tracking and suppresses the delayed hand hint. On close,
 * the session and plane detection stop, spawned objects are destroyed and the camera's local pose
 * is reset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SolleVel;
using UnityEngine;
using UnityEngine.XR.ARFoundation;

public class ArSceneUICtrl: BaseUICtrl
{
    #region  变量 注册 初始化
    //视图
    ArSceneUIView view;
    //平面管理
    public ARPlaneManager arPlaneMgr;
    //场景
    public ARSession arSession;
    //相机
    public Camera arCamera;
    //场景状态
    RecognitionEnum mRecognition;
    //主题根
    public GameObject arInteraction;
    //地面
    public GameObject ground;
    //进入动画
    public GameObject enterContainer;
    //地面标记预制
    public GameObject plane_Prefab;
    //上一级数据
    ArThemeDataInfo mArThemeDataInfo;
    //地面标记
    GameObject mThemePoint;
    //AR被识别根
    Transform mTrackables;
    //投向被识别标记
    FlagTouch mFlagTouch;
    //识别后的主题点击
    bool mTouchTheme;
    //识别后的主题
    GameObject mThemeRecognition;
    //AR文件
    ArFile mThemeFile;
    //类型
    InteractionEnum mInteractionEnum;
    public RecognitionEnum recognition
    {
        get { return mRecognition; }
        set { mRecognition = value; }
    }

    protected override void OnInit(IData uiData = null)
    {
        base.OnInit(uiData);
        view = View as ArSceneUIView;
        BtnClickEvent();
    }

    #endregion

    #region AR生命周期

    protected override void OnOpen(IData uiData = null)
    {
        base.OnOpen(uiData);
        // Must be assigned before EnterInit, because GetArDataFile reads its themeid.
        mArThemeDataInfo = (ArThemeDataInfo)uiData;
        //开启会话
        arSession.enabled = true;
        //开启关闭环视图
        SceneImgState(false);
        //进入Ar
        EnterInit();
    }

    protected override void OnClose()
    {
        base.OnClose();
        //停止会话
        arSession.enabled = false;
        CloseArRecognition();
        mArThemeDataInfo = null;
        // Puts the AR camera back at its parent's origin with no rotation, so no tracked pose is
        // left on it after the session stops.
        RecoryCameraData();
    }
    #endregion
    #region AR更新
    private void Update()
    {
        // Once a model has been placed, the marker stops following the view.
        if (mTouchTheme) return;
        ShowThemeStage();
    }
    #endregion
    #region AR按钮触发事件
    private void BtnClickEvent()
    {
        // Listeners are cleared first so that initialising again never stacks duplicate handlers.
        view.ReturnTopBar.onClick.RemoveAllListeners();
        view.ReturnTopBar.onClick.AddListener(ReturnTopBarClick);
        view.VideBtn.onClick.RemoveAllListeners();
        view.VideBtn.onClick.AddListener(VideoClick);
    }
    #endregion

    #region AR进入

    /// <summary>
    /// Order matters: InitData's CloseArRecognition disables plane detection and destroys any
    /// previous marker, EnterScan then re-enables detection, and CreatePlane must come last or its
    /// new marker would be destroyed.
    /// </summary>
    private void EnterInit()
    {
        //数据初始化
        InitData();
        //进入环视
        EnterScan();
        //切换容器
        ChangeUIContainer();
        //创建标记
        CreatePlane();
    }

    private void ChangeUIContainer()
    {
        // Hides the video panel, hand hint and video button; the hand hint is shown later by
        // WaitShowHand.
        SetVideoState(false);
        SetHandState(false);
        SetVideoBtnState(false);

    }
    void SetVideoState(bool state)
    {
        view.VideoContainer.gameObject.SetActive(state);
    }
    void SetHandState(bool state)
    {
        view.Hand.gameObject.SetActive(state);
    }
    void SetVideoBtnState(bool state)
    {
        view.VideBtn.gameObject.SetActive(state);
    }
    void SceneImgState(bool state)
    {
        view.SceneImg.gameObject.SetActive(state);
    }
    private void SetSceneImg(Texture2D texture)
    {

    }
    private void SetVideBgImg(Texture2D texture)
    {
    }
    private void InitData()
    {
        // Reset so that Update resumes moving the marker for this session.
        mTouchTheme = false;
        GetArDataFile();
        FindArTrackables();
        CloseArRecognition();
        SetInteractionRoot();
    }
    private void FindArTrackables()
    {
        // Find with a plain name searches only direct children of the plane manager's object; if
        // no child is named Trackables, mTrackables is null and SetInteractionRoot moves
        // arInteraction to the scene root.
        mTrackables = arPlaneMgr.transform.Find("Trackables");
    }
    private void SetInteractionRoot()
    {
        // With worldPositionStays false, arInteraction keeps its local position, rotation and
        // scale relative to the new parent.
        arInteraction.transform.SetParent(mTrackables,false);
    }
    private void RecoryCameraData()
    {
        arCamera.transform.localPosition = Vector3.zero;
        arCamera.transform.localEulerAngles = Vector3.zero;
    }
    private void GetArDataFile()
    {
        // The callback stores the file and reads the interaction mode from its config;
        // TouchToCreate and both show methods depend on it having run before the first tap.
        LoadArFile(mArThemeDataInfo.themeid, (ArFile file) => { mThemeFile = file; mInteractionEnum = (InteractionEnum)file.config.interaction; });
    }
    private void EnterScan()
    {
        //开启平面识别
        arPlaneMgr.enabled = true;
        recognition = RecognitionEnum.Recognitioning;
    }
    #endregion
    #region AR关闭
    private void CloseArRecognition()
    {
        //关闭平面识别
        arPlaneMgr.enabled = false;
        recognition = RecognitionEnum.UnRecognition;
        //销毁标记
        Destroy(mThemeRecognition);
        //关闭标记
        Destroy(mThemePoint);
        //关闭指针
        Destroy(mFlagTouch);
    }
    private void ClearThemeData()
    {

        if (mThemeFile == null)
        {
            return;
        }
        if (mThemeFile.targetFile != null)
        {
            Destroy(mThemeFile.targetFile);
        }
        mThemeFile = null;
    }
    #endregion
    #region UI事件
    void ReturnTopBarClick()
    {
        Close();
        UIMgr.Inst.OpenUI(UIName.CollectionUI);
        UIMgr.Inst.MenuUI.Open(null);
    }
    private void VideoClick()
    {
        Debug.LogError("VideoClick");
    }
    #endregion
    #region AR逻辑流程
    private void ShowThemeStage()
    {
        if (ground != null)
        {
            // Casts a ray from the AR camera through the screen centre, e.g. (540, 960) on a
            // 1080×1920 screen using integer division, and moves the marker to the first
            // Ground-tagged hit in array order, which RaycastAll does not sort by distance.
            RaycastHit[] hits = Physics.RaycastAll(arCamera.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height / 2)));
            for (int m = 0; m < hits.Length; m++)
            {
                if (hits[m].transform.CompareTag("Ground"))
                {
                    if (mThemePoint != null)
                    {
                        mThemePoint.transform.position = hits[m].point;
                        break;
                    }
                }
            }
        }
    }
    private void CreatePlane()
    {
        Vector3 pos = arCamera.transform.position;
        // The ground is dropped a random whole 20 to 39 units below the camera, because the int
        // overload of Random.Range excludes its maximum.
        ground.transform.position = new Vector3(pos.x, pos.y - UnityEngine.Random.Range(20, 40), pos.z);
        //创建标记
        mThemePoint = Instantiate(plane_Prefab);
        // SetPointState also moves the marker to the world origin until Update finds a ground hit.
        SetPointState(true);
        //控制标记
        mFlagTouch = mThemePoint.GetComponent<FlagTouch>();
        // A touch on the marker calls TouchToCreate with a Vector3 supplied by FlagTouch.
        mFlagTouch.touchAction = TouchToCreate;
        //延迟显示手势
        StartCoroutine(WaitShowHand(true));
    }
    IEnumerator WaitShowHand(bool state)
    {
        // The hand hint appears only 1.5 s after entering, unless a model has already been placed
        // in the meantime.
        yield return new WaitForSeconds(1.5f);
        if (!mTouchTheme) SetHandState(state);
    }


    private void TouchToCreate(Vector3 pos)
    {
        // Set first so that Update stops moving the marker and WaitShowHand will not show the
        // hint.
        mTouchTheme = true;
        //关闭平面识别
        arPlaneMgr.enabled = false;
        // Only Point and Enter are handled; any other mode leaves the marker visible with plane
        // detection off and nothing placed.
        switch (mInteractionEnum)
        {
            case InteractionEnum.Point:
                 Debug.LogWarning("Point");
                ShowModelWithPoint(pos);
                break;
            case InteractionEnum.Enter:
                Debug.LogWarning("Enter");
                ShowWithEnter();
                break;

        }
    }
    #endregion
    #region AR工具方法
    private void LoadArFile(string id, System.Action<ArFile> action)
    {
        AppDataMgr.Inst.mdMgr.LoadGoodsArFile(id, (ArFile file) => {
            // A null action is allowed; the loaded file is then simply not passed on.
            if (action != null)
            {
                action.Invoke(file);
            }  
        });
    }
    private void ShowModelWithPoint(Vector3 pos)
    {
        SetPointState(false);
        SetHandState(false);
        // Point mode puts the model under arInteraction at the touched position, scaled 10 times.
        mThemeRecognition = CreateTargetTheme(mThemeFile.targetFile, arInteraction.transform, pos, 10);
    }
    private void SetPointState(bool state)
    {
        mThemePoint.SetActive(state);
        mThemePoint.transform.position = Vector3.zero;
    }
    void ShowWithEnter()
    {
        SetPointState(false);
        SetHandState(false);
        // Enter mode ignores the touch: the model goes under enterContainer at world (0, -10, 16)
        // at scale 1 and takes the camera's local rotation.
        mThemeRecognition = CreateTargetTheme(mThemeFile.targetFile, enterContainer.transform, new Vector3(0, -10, 16), 1);
        mThemeRecognition.transform.localEulerAngles = arCamera.transform.localEulerAngles;
    }
    /// <summary>
    /// SetParent keeps the world transform; then scale is set locally and position in world space,
    /// so pos is always a world coordinate whatever the parent.
    /// </summary>
    private GameObject CreateTargetTheme(GameObject targetFile,Transform parent, Vector3 pos, float size)
    {
        GameObject model = Instantiate(targetFile);
        model.transform.SetParent(parent);
        model.transform.localScale = Vector3.one * size;
        model.transform.position = pos;
        return model;
    }

    #endregion

    /// <summary>
    /// Stored in recognition: set to UnRecognition when detection is turned off and to
    /// Recognitioning while scanning.
    /// </summary>
    public enum RecognitionEnum
    {
        UnRecognition = 0,
        Recognitioning,
        RecognitionFinish
    }
}

/// <summary>
/// Passed to OpenUI(UIName.ArSceneUI) as uiData; themeid selects which AR file ArSceneUICtrl loads.
/// </summary>
public class ArThemeDataInfo : IData
{
    public string themeid;
}
