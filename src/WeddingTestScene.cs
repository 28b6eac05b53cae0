/*
 * Drives a scripted wedding cutscene through animation events and, for testing, builds the two
 * characters that take part in it. AniEventDispatcher adds events to its Animation's default clip.
 * Each event calls OnAnimaionEvent with a "target;method;argument" string, which is forwarded by
 * SendMessage to matching objects in the target list. AniEventReceiver sits on each character's
 * body node and answers those messages by playing, looping, pausing or resuming clips, or by
 * toggling its own object. The test path loads static data and assets frame by frame, dresses a
 * groom and a bride, and swaps them into the target list in place of the scene placeholders so
 * that name-based events still reach them. It then starts the cutscene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Protocols;
using StaticData;

public class AniEventDispatcher : MonoBehaviour
{
    /// <summary>
    /// The objects events are routed to. Entries can be swapped at run time by
    /// ReplaceTargetGameObject.
    /// </summary>
    [SerializeField]
    GameObject[] m_TargetGameobjects;
    /// <summary>
    /// Scene placeholders whose place the created characters take. Their names are copied onto the
    /// characters' body nodes.
    /// </summary>
    [SerializeField]
    Transform m_Groom;
    [SerializeField]
    Transform m_Bride;
    /// <summary>
    /// This component is only enabled, not played, when the cutscene starts.
    /// </summary>
    [SerializeField]
    Animation m_ChurchMenAni;

    /// <summary>
    /// Set to the component itself in Awake, so Instance returns null until Awake has run.
    /// </summary>
    AniEventDispatcher m_AniEventDispatcher;
    AnimationClip m_AniControllerClip;
    Animation m_Animation;

    /// <summary>
    /// Needs an Animation component on this object with a default clip; events are added to and
    /// played from that clip.
    /// </summary>
    void Awake()   //得到动画相关数据
    {
        m_AniEventDispatcher = this;
        m_Animation = GetComponent<Animation>();
        m_AniControllerClip = m_Animation.clip;
    }

    public AniEventDispatcher Instance
    {
        get
        {
            return m_AniEventDispatcher;
        }
    }

    //新增加动画事件 （时间）（animation内部关键帧，格式：名称+广播值+广播参数，名称；形参）
    public void AddAniEvent(float playTime, string strParameters)
    {
        // playTime is in seconds along the default clip. With no clip the event is dropped and
        // only an error is logged.
        if (m_AniControllerClip != null)
        {
            AnimationEvent aniEvent = new AnimationEvent();
            // Example argument: "Bride;OnPlayAniLoop;W_bride_walk_loop" is meant only for the
            // target object named Bride.
            aniEvent.time = playTime;
            // Must match the handler method's name exactly. Otherwise no receiver is found, and
            // because of the option set two lines down, nothing reports it.
            aniEvent.functionName = "OnAnimaionEvent";
            aniEvent.stringParameter = strParameters;   //只能传一个字符串，用；分开参数
            aniEvent.messageOptions = SendMessageOptions.DontRequireReceiver;//没有找到不报错
            m_AniControllerClip.AddEvent(aniEvent);
        }
        else
        {
            GlobalFunc.LogError("AddAniEvent");
        }
    }

    //响应动画事件 （此）
    public void OnAnimaionEvent(string parms)
    {
        // Split gives three parts only for exactly two semicolons. ";OnActiveTrue;" yields "",
        // "OnActiveTrue" and "" and goes to every target. An argument that itself contains ';'
        // changes the count, so the event is only logged.
        string[] paraArr = parms.Split(';');
        // An empty method name is rejected, but an empty target name or argument is allowed.
        if (paraArr.Length == 3 && !string.IsNullOrEmpty(paraArr[1]))
        {
            string receiveName = paraArr[0];
            string receiveFunction = paraArr[1];
            string receiveParm = paraArr[2];
            // Every matching target receives the message in array order, not just the first match.
            for (int i = 0; i < m_TargetGameobjects.Length; i++)
            {
                if (m_TargetGameobjects[i] != null)
                {
                    //没有名字广播所有，有名字则只广播给想要的目标
                    if (string.IsNullOrEmpty(receiveName) || receiveName == m_TargetGameobjects[i].name)
                    {
                        //即使没有物体在这个目标上，动画层级依然会报错，因此先激活他们
                        m_TargetGameobjects[i].SetActive(true); //父物体
                        // The argument always arrives as a string; AniEventReceiver splits it on
                        // commas itself.
                        m_TargetGameobjects[i].SendMessage(receiveFunction, receiveParm, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
        }
        else
        {
            GlobalFunc.LogError("Animation event params not correct:" + parms);
        }
    }

    public void ReplaceTargetGameObject(GameObject oldGO, GameObject newGO)  //目标是人体角色就替换掉这个目标gameobject
    {
        // Only the first slot equal to oldGO is replaced. If none matches, the array is left as it
        // was and a message is logged.
        for (int i = 0; i < m_TargetGameobjects.Length; i++)
        {
            if (oldGO == m_TargetGameobjects[i])
            {
                m_TargetGameobjects[i] = newGO;
                return;
            }
        }

        GlobalFunc.Log("Replace target not exist: " + oldGO.name);
    }

    public void PlayCGAnimation()
    {
        // Both components are enabled before the cutscene clip is played by the name of the clip
        // cached in Awake.
        m_Animation.enabled = true;
        m_ChurchMenAni.enabled = true;
        m_Animation.Play(m_AniControllerClip.name);
    }
    ///////测试主场景相关代码////////
    private IEnumerator InitTestPlayer()
    {
        // Nested coroutines are stepped by hand with MoveNext, one step per frame. Whatever they
        // yield is discarded, so Unity never sees their inner yield instructions.
        IEnumerator itor = InitModelResource();
        while (itor.MoveNext())
        {
            yield return null;
        }

        // The placeholder is moved before the character is parented to it, so the character ends
        // up at this local offset.
        m_Groom.transform.localPosition = new Vector3(0.0f, 0.175f, 0.081f);
        GamePlayer groom = GamePlayer.CreatePlayer(new PlayerAttrData(), false);
        itor = InitDefaultCloth(ESex.Male, groom,false);
        while (itor.MoveNext())
        {
            yield return null;
        }
        // Binding comes after RebuildBody, so the body node handed to the dispatcher is the one
        // that rebuild produced.
        SetAniEventTarget(m_Groom,groom);
        // Each call passes a loaded clip name and a second name to the groom's role animation. The
        // six pairs cover the groom's part of the cutscene.
        groom.RoleAni.AddAniClip("w_groom_wait", "W_groom_wait");
        groom.RoleAni.AddAniClip("girl_marry_qianshou_boy", "W_groom_qianshou");
        groom.RoleAni.AddAniClip("girl_marry_duishi_boy", "W_groom_duishi");
        groom.RoleAni.AddAniClip("girl_marry_jiewenxunhuan_boy", "W_groom_jiewen_loop");
        groom.RoleAni.AddAniClip("girl_marry_jiewenfenkai_boy", "W_groom_jiewenfenkai");
        groom.RoleAni.AddAniClip("girl_marry_huishou_boy", "W_groom_huishou");

        // The bride is built the same way, but only after the groom is fully dressed and bound.
        // She gets seven clip pairs, two of them w_bride_ clips that the groom lacks.
        GamePlayer bride = GamePlayer.CreatePlayer(new PlayerAttrData(), false);
        itor = InitDefaultCloth(ESex.Female, bride,false);
        while (itor.MoveNext())
        {
            yield return null;
        }
        SetAniEventTarget(m_Bride, bride);
        bride.RoleAni.AddAniClip("w_bride_jinmen", "W_bride_jinmen");
        bride.RoleAni.AddAniClip("w_bride_walk_loop", "W_bride_walk_loop");
        bride.RoleAni.AddAniClip("girl_marry_qianshou_girl", "W_bride_qianshou");
        bride.RoleAni.AddAniClip("girl_marry_duishi_girl", "W_bride_duishi");
        bride.RoleAni.AddAniClip("girl_marry_jiewenxunhuan_girl", "W_bride_jiewen_loop");
        bride.RoleAni.AddAniClip("girl_marry_jiewenfenkai_girl", "W_bride_jiewenfenkai");
        bride.RoleAni.AddAniClip("girl_marry_huishou_girl", "W_bride_huishou");
        // Starts only once both characters are in the target list, so even the earliest events
        // reach them.
        PlayCGAnimation();
    }
    void SetAniEventTarget(Transform playerTrans, GamePlayer gamePlayer)
    {
        // Goes through the scene's dispatcher rather than this component, which requires
        // MSceneBehaviour.Current to be set.
        AniEventDispatcher aniEventDisPatcher = MSceneBehaviour.Current.AniEventDisPatcher;
        // The placeholder is replaced in the target list before it becomes the character's parent.
        // Events addressed to it now go to the body node.
        aniEventDisPatcher.Instance.ReplaceTargetGameObject(playerTrans.gameObject, gamePlayer.RoleBody.BodyNode.gameObject);
        SetPlayerTransParent(gamePlayer.transform, playerTrans);
        // Needed because OnAnimaionEvent matches targets by GameObject name. Without it, an event
        // naming the placeholder would miss the body node.
        gamePlayer.RoleBody.BodyNode.name = playerTrans.name;
        // Gives the body node the handlers that the forwarded messages call. Its Awake looks for
        // an Animation on that same object.
        gamePlayer.RoleBody.BodyNode.gameObject.AddComponent<AniEventReceiver>();
    }
    void SetPlayerTransParent(Transform gamePlayer, Transform parentTrans)
    {
        // SetParent keeps the world transform, so the local values are reset afterwards to put the
        // character exactly on the placeholder.
        gamePlayer.SetParent(parentTrans);
        gamePlayer.localRotation = Quaternion.identity;
        gamePlayer.localPosition = Vector3.zero;
        gamePlayer.localScale = Vector3.one;
    }

    private IEnumerator InitModelResource()
    {
        // Static data is set up with a logger that drops messages. The item tables are loaded here
        // because InitDefaultCloth looks clothing up by id.
        StaticDataVisitor.Instance.Init(WriteLogDelegate);
        GlobalFunc.LoadStaticBytes("item.bytes", typeof(ItemStaticData), typeof(AccessoryAnimaStaticData) , typeof(SpecialItemResStaticData), typeof(HandEffectStaticData));
        IEnumerator itor = null;
        // Shader, skin and bone loaders run one after another, each polled once per frame until
        // AssetReady. An asset that never becomes ready holds the coroutine here.
        ShaderLoader shaderLoader = ShaderLoader.LoadShader();
            while (!shaderLoader.AssetReady) { yield return null; }
        SkinLoader skinLoader = SkinLoader.LoadDefaultSkin();
            while (!skinLoader.AssetReady) { yield return null; }
        BoneLoader boneLoader = BoneLoader.LoadBone();
            while (!boneLoader.AssetReady) { yield return null; }
        // Animation sets then load in order: stand clips, wedding-in clips with no sex mask, then
        // the test clips below.
        itor = AnimationLoader.LoadStandAni();
        while (itor.MoveNext()) { yield return null; }
        itor = AnimationLoader.LoadWeddingInAni(EMaskSex.None);
        while (itor.MoveNext()) { yield return null; }
        itor = LoadWeddingTestAni();
        while (itor.MoveNext()) { yield return null; }
    }

    IEnumerator LoadWeddingTestAni()//用于测试的时候动画
    {
        // All ten loads are started together and then awaited as a group.
        List<AnimationLoader> weddingInAniList = new List<AnimationLoader>();
        List<string> aniList = new List<string>() {
            "girl_marry_qianshou_boy",
            "girl_marry_qianshou_girl",
            "girl_marry_duishi_boy",
            "girl_marry_duishi_girl",
            "girl_marry_jiewenxunhuan_boy",
            "girl_marry_jiewenxunhuan_girl",
            "girl_marry_jiewenfenkai_boy",
            "girl_marry_jiewenfenkai_girl",
            "girl_marry_huishou_boy",
            "girl_marry_huishou_girl"
        };
        for (int i = 0; i < aniList.Count; i++)
        {
            weddingInAniList.Add(AnimationLoader.LoadAnimation(aniList[i]));
        }
        // Checked once per frame after a yield. The scan stops at the first loader not yet ready,
        // and bEnd ends true only when every loader is ready or null. Example: if the third of ten
        // is still loading, bEnd is false and the scan repeats next frame.
        bool bEnd = false;
        while (!bEnd)
        {
            yield return null;
            foreach (AnimationLoader aniLoader in weddingInAniList)
            {
                if (aniLoader != null && !aniLoader.AssetReady)
                {
                    bEnd = false;
                    break;
                }
                else
                {
                    bEnd = true;
                }
            }
        }
    }

    /// <summary>
    /// Passed to StaticDataVisitor.Init; it ignores every message.
    /// </summary>
    private void WriteLogDelegate(string format, params object[] args)
    {
    }

    private IEnumerator InitDefaultCloth(ESex eSex, GamePlayer player, bool bigger)
    {
        // Builds one item per clothing slot from fixed ids, one set for ESex.Male and the other
        // for any other value. The lookups need the item table that InitModelResource loads.
        Dictionary<EItemType, ItemStaticData> dicFittingInfo = new Dictionary<EItemType, ItemStaticData>();
        if (eSex == ESex.Male)
        {
            dicFittingInfo.Add(EItemType.Cloth_Hair, GlobalFunc.GetStaticDataById<ItemStaticData>(110027));
            dicFittingInfo.Add(EItemType.Cloth_Coat, GlobalFunc.GetStaticDataById<ItemStaticData>(210027));
            dicFittingInfo.Add(EItemType.Cloth_Pant, GlobalFunc.GetStaticDataById<ItemStaticData>(310027));
            dicFittingInfo.Add(EItemType.Cloth_Shoes, GlobalFunc.GetStaticDataById<ItemStaticData>(410027));
            dicFittingInfo.Add(EItemType.Cloth_Hand, GlobalFunc.GetStaticDataById<ItemStaticData>(610000));
            dicFittingInfo.Add(EItemType.Cloth_Head, GlobalFunc.GetStaticDataById<ItemStaticData>(710000));
        }
        else
        {
            dicFittingInfo.Add(EItemType.Cloth_Hair, GlobalFunc.GetStaticDataById<ItemStaticData>(120027));
            dicFittingInfo.Add(EItemType.Cloth_Coat, GlobalFunc.GetStaticDataById<ItemStaticData>(220027));
            dicFittingInfo.Add(EItemType.Cloth_Pant, GlobalFunc.GetStaticDataById<ItemStaticData>(320027));
            dicFittingInfo.Add(EItemType.Cloth_Shoes, GlobalFunc.GetStaticDataById<ItemStaticData>(420027));
            dicFittingInfo.Add(EItemType.Cloth_Hand, GlobalFunc.GetStaticDataById<ItemStaticData>(620000));
            dicFittingInfo.Add(EItemType.Cloth_Head, GlobalFunc.GetStaticDataById<ItemStaticData>(720000));
        }

        // Appearance info is applied first and the body rebuilt afterwards, each stepped to
        // completion one frame per step.
        IEnumerator itor = player.RoleBody.ChangeNormalInfo(dicFittingInfo);
        while (itor.MoveNext())
        {
            yield return null;
        }
        itor = player.RoleBody.RebuildBody();
        while (itor.MoveNext())
        {
            yield return null;
        }

        // Set after the rebuild so it lands on the final body node. With bigger true the scale is
        // s_BoyScale on every axis, otherwise 1; the shown callers pass false.
        player.RoleBody.BodyNode.transform.localScale = bigger ? PlayerBody.s_BoyScale * Vector3.one : Vector3.one;
    }
}

/// <summary>
/// Message handlers reached by name through SendMessage from AniEventDispatcher. Each takes the
/// comma-separated argument string and does nothing if there is no Animation or the named clip is
/// not on it.
/// </summary>
public class AniEventReceiver : MonoBehaviour
{
    /// <summary>
    /// Can be assigned in the inspector. Awake falls back to this object's Animation only when it
    /// is empty.
    /// </summary>
    [SerializeField]
    Animation m_Animation;

    void Awake()
    {
        if (m_Animation == null)
        {
            m_Animation = GetComponent<Animation>();
        }
    }
    /// <summary>
    /// Loops the first listed clip and ignores further names. Empty entries are dropped first, so
    /// ",,W_groom_wait,x" loops W_groom_wait.
    /// </summary>
    void OnPlayAniLoop(string parms)
    {
        if (m_Animation != null)
        {
            string[] aniNameArr = parms.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (aniNameArr.Length > 0)
            {
                string aniName = aniNameArr[0];
                AnimationClip aniClip = m_Animation.GetClip(aniName);
                if (aniClip != null)
                {
                    m_Animation[aniName].wrapMode = WrapMode.Loop;
                    m_Animation.Play(aniName);
                }
            }
        }
    }
    /// <summary>
    /// Picks one listed name at random. Random.Range with int bounds excludes the upper bound, so
    /// for "a,b,c" the index is 0, 1 or 2. If the pick has no clip, nothing plays this time.
    /// </summary>
    void OnPlayerAniRandom(string parms)
    {
        if (m_Animation != null)
        {
            string[] aniNameArr = parms.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (aniNameArr.Length > 0)
            {
                string aniName = aniNameArr[UnityEngine.Random.Range(0, aniNameArr.Length)];
                AnimationClip aniClip = m_Animation.GetClip(aniName);
                if (aniClip != null)
                {
                    m_Animation[aniName].wrapMode = WrapMode.Loop;
                    m_Animation.Play(aniName);
                }
            }
        }
    }
    /// <summary>
    /// Arguments are the clip, an optional start time and an optional follow-up clip. Example:
    /// "W_bride_jinmen,1.5,W_bride_walk_loop" plays W_bride_jinmen once from 1.5 seconds, then
    /// queues W_bride_walk_loop to loop after it.
    /// </summary>
    void OnPlayAniOnce(string parms)
    {
        if (m_Animation != null)
        {
            string[] aniNameArr = parms.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (aniNameArr.Length > 0)
            {
                string aniName = aniNameArr[0];
                float startTime = 0.0f;
                string nextAniName = string.Empty;
                if (aniNameArr.Length > 1)
                {
                    // An unparsable time leaves startTime at 0, since TryParse writes 0 on
                    // failure.
                    float.TryParse(aniNameArr[1], out startTime);
                }
                AnimationClip aniClip = m_Animation.GetClip(aniName);
                if (aniClip != null)
                {
                    aniClip.wrapMode = WrapMode.Once;
                    m_Animation.Play(aniName);
                    // Set after Play, on the state that Play has just started.
                    m_Animation[aniClip.name].time = startTime;
                }
                // The follow-up is queued even when the first clip was not found.
                if (aniNameArr.Length > 2)
                {
                    nextAniName = aniNameArr[2];
                    AnimationClip nextClip = m_Animation.GetClip(nextAniName);
                    if (nextClip != null)
                    {
                        m_Animation[nextAniName].wrapMode = WrapMode.Loop;
                        // With CompleteOthers the follow-up starts once the other playing clips
                        // finish, with no blending because the fade time is 0.
                        m_Animation.CrossFadeQueued(nextAniName, 0.0f, QueueMode.CompleteOthers, PlayMode.StopAll);
                    }
                }
            }
        }
    }
    void OnStopAni(string parms)
    {
        if (m_Animation != null)
        {
            string[] aniNameArr = parms.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (aniNameArr.Length > 0)
            {
                string aniName = aniNameArr[0];
                AnimationClip aniClip = m_Animation.GetClip(aniName);
                if (aniClip != null)
                {
                    // Speed 0 freezes the clip at its current time without stopping it; OnStartAni
                    // resumes it.
                    m_Animation[aniName].speed = 0;
                }
            }
        }
    }
    void OnStartAni(string parms)
    {
        if (m_Animation != null)
        {
            string[] aniNameArr = parms.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (aniNameArr.Length > 0)
            {
                string aniName = aniNameArr[0];
                AnimationClip aniClip = m_Animation.GetClip(aniName);
                if (aniClip != null)
                {
                    // Always resumes at speed 1, whatever speed the clip had before it was
                    // stopped.
                    m_Animation[aniName].speed = 1;
                }
            }
        }
    }
    void OnActiveTrue(string parms)
    {
        this.gameObject.SetActive(true);
    }
    /// <summary>
    /// Ignores its argument. The dispatcher reactivates every addressed target before sending, so
    /// any later event addressed to this object turns it back on.
    /// </summary>
    void OnActiveFalse(string parms)
    {
        this.gameObject.SetActive(false);
    }
}
