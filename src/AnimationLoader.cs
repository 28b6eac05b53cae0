/*
 * Loads animation clips as shared, use-counted asset loaders and groups them by the game scene
 * that needs them. LoadAnimation turns a clip name into a lowercase .ani path under the app
 * directory, or under the backup directory when that file is missing. It keeps one loader per
 * resolved path in s_AllAnimation and calls AssetInUse on each repeat request. The scene
 * coroutines request a fixed set of clips, yield each frame until the loaders report AssetReady,
 * and most keep them in a static list whose matching Release method calls ReleaseAnimation on
 * every entry and clears it. The name helpers map sex, mask state and ids to clip names.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Derives from AssetLoader, which supplies m_AssetBundle, m_strAssetPath, AssetReady and the use
/// counting. The constructor is private, so every instance is made through LoadAnimation and
/// registered there.
/// </summary>
public class AnimationLoader : AssetLoader
{
    /// <summary>
    /// Only the resolved path is passed to the base class; the clip name is not stored.
    /// </summary>
    AnimationLoader(string strAnimationName, string strAnimationPath)
        : base(strAnimationPath)
    {
    }

    /// <summary>
    /// Keyed by the full resolved file path, not by the clip name, so a name reached through the
    /// backup directory has a different key from the same name under the app directory.
    /// </summary>
    static Dictionary<string, AnimationLoader> s_AllAnimation = new Dictionary<string, AnimationLoader>();  //所有动作资源加载器
    static List<AnimationLoader> s_MoveAnimationList = new List<AnimationLoader>();                          //跳舞的移动状态
    static List<AnimationLoader> s_WeddingOutAniList = new List<AnimationLoader>();                          //求婚阶段的姿态
    static List<AnimationLoader> s_WeddingInAniList = new List<AnimationLoader>();                           //婚礼阶段的姿态
    static List<AnimationLoader> s_WaitRoomAniList = new List<AnimationLoader>();                            //等待房间里的动作
    static List<AnimationLoader> s_PersonalBoardAniList = new List<AnimationLoader>();                       //创建人物时界面的动作
    static List<AnimationLoader> s_PersonlAllStandAniList = new List<AnimationLoader>();                     //开始界面人物的循环站立动作
    static List<AnimationLoader> s_NoviceTeachAniList = new List<AnimationLoader>();                         //新手引导对战报名界面中的动作
    /// <summary>
    /// Filled by LoadMoMoMallAni with one entry per request, even when the same clip is requested
    /// again, and emptied by ReleaseMoMoMallAni.
    /// </summary>
    static List<AnimationLoader> s_MoMoMallAnilist = new List<AnimationLoader>();
    /// <summary>
    /// Filled by LoadExhibitionAni with one entry per request and emptied by ReleaseExhibitionAni.
    /// </summary>
    static List<AnimationLoader> s_ExhibitionAnilist = new List<AnimationLoader>();
    static List<AnimationLoader> s_StandActionAniList = new List<AnimationLoader>();                        //站立界面随机可播放的动作
    static List<AnimationLoader> s_QiubiteAniList = new List<AnimationLoader>();                            //求婚蒂蒂随机播放的动作

    /// <summary>
    /// Returns the shared loader for a clip. A new loader is created and registered on first
    /// request; a later request for the same path reuses it and adds one use, which the caller must
    /// give back through ReleaseAnimation.
    /// </summary>
    static public AnimationLoader LoadAnimation(string strAnimationName)
    {
        AnimationLoader animationLoader = null;

        // The name is lowercased, so "C_STAND01_BOY" and "c_stand01_boy" resolve to the same file,
        // for example AppDir + s_AniMidDir + "/c_stand01_boy.ani", and share one loader.
        string strPath = GlobalDefine.AppDir + GlobalDefine.s_AniMidDir + "/" + strAnimationName.ToLower() + ".ani";
        // The fallback switches to the backup directory without checking that the file exists
        // there.
        if (!File.Exists(strPath))
        {
            strPath = GlobalDefine.BakDir + GlobalDefine.s_AniMidDir + "/" + strAnimationName.ToLower() + ".ani";
        }

        // The lookup uses the resolved path, so it must run after the directory choice above.
        if (s_AllAnimation.ContainsKey(strPath))
        {
            animationLoader = s_AllAnimation[strPath];
            animationLoader.AssetInUse();
        }
        else
        {
            animationLoader = new AnimationLoader(strAnimationName, strPath);
            // A new entry is added only in this branch; OnLoaderUseless removes it again by
            // m_strAssetPath, which must equal this key.
            s_AllAnimation.Add(strPath, animationLoader);
        }
        return animationLoader;
    }

    public void ReleaseAnimation()
    {
        // Gives back one use taken by LoadAnimation; each Release list method calls this once per
        // stored entry.
        AssetNoUse();
    }

    /// <summary>
    /// Returns null while the bundle is still loading. It also returns null if the bundle's main
    /// asset is not an AnimationClip, because of the as cast.
    /// </summary>
    public AnimationClip GetAnimation()
    {
        if (m_AssetBundle != null)
        {
            return m_AssetBundle.mainAsset as AnimationClip;
        }
        return null;
    }

    /// <summary>
    /// Base-class hook. Removing the entry means the next LoadAnimation for this path builds a
    /// fresh loader instead of reusing this one.
    /// </summary>
    protected override void OnLoaderUseless()
    {
        s_AllAnimation.Remove(m_strAssetPath);
    }

    /// <summary>
    /// Looks up a clip without starting a load or adding a use. It logs the path only when no
    /// loader was ever registered for it. It returns null with no log when the loader exists but
    /// its bundle is not loaded yet.
    /// </summary>
    static public AnimationClip GetAnimation(string aniName)
    {
        string assetPath = GlobalDefine.AppDir + GlobalDefine.s_AniMidDir + "/" + aniName.ToLower() + ".ani";
        if (!File.Exists(assetPath))
        {
            assetPath = GlobalDefine.BakDir + GlobalDefine.s_AniMidDir + "/" + aniName.ToLower() + ".ani";
        }

        if (s_AllAnimation.ContainsKey(assetPath))
        {
            if (s_AllAnimation[assetPath].m_AssetBundle != null)
            {
                return s_AllAnimation[assetPath].GetAnimation();
            }
        }
        else
        {
            GlobalFunc.LogError(assetPath);
        }
        return null;
    }

    #region loadAni
    /// <summary>
    /// Loads the waiting-stand and stand-action clips for both sexes. The loaders are kept only in
    /// a local list used for the wait, so no static list records them.
    /// </summary>
    static public IEnumerator LoadStandAni()
    {
        List<AnimationLoader> loaderList = new List<AnimationLoader>();

        loaderList.Add(LoadAnimation(GetStandAni(true)));
        loaderList.Add(LoadAnimation(GetStandAni(false)));
        loaderList.Add(LoadAnimation(GetStandActionAni(true)));
        loaderList.Add(LoadAnimation(GetStandActionAni(false)));

        // The coroutine yields first, so readiness is checked no earlier than the next frame. In
        // the inner loop, a ready or null entry sets bEnd to true, and the first pending entry
        // sets it to false and breaks. The loop therefore exits only on a frame where every
        // non-null loader is ready.
        bool bEnd = false;
        while (bEnd == false)
        {
            yield return null;

            foreach (AnimationLoader aniLoader in loaderList)
            {
                if (aniLoader != null && aniLoader.AssetReady == false)
                {
                    bEnd = false;
                    break;
                }
                bEnd = true;
            }
        }
    }

    /// <summary>
    /// Same wait pattern as LoadStandAni for the idle pose of both sexes; the loaders are again
    /// held only in a local list.
    /// </summary>
    static public IEnumerator LoadIdlePoseAni()
    {
        List<AnimationLoader> loaderList = new List<AnimationLoader>();

        loaderList.Add(LoadAnimation(GetIdlePoseAni(true)));
        loaderList.Add(LoadAnimation(GetIdlePoseAni(false)));

        bool bEnd = false;
        while (bEnd == false)
        {
            yield return null;

            foreach (AnimationLoader aniLoader in loaderList)
            {
                if (aniLoader != null && aniLoader.AssetReady == false)
                {
                    bEnd = false;
                    break;
                }
                bEnd = true;
            }
        }
    }

    static public IEnumerator LoadPlayerMoveAni()
    {
        // The list is not cleared first. A second call before ReleasePlayerMoveAni appends two
        // more entries, each holding its own use, and the wait then covers all four.
        s_MoveAnimationList.Add(LoadAnimation(GetWalkAni(true)));
        s_MoveAnimationList.Add(LoadAnimation(GetWalkAni(false)));

        bool bEnd = false;
        while (bEnd == false)
        {
            yield return null;

            for (int i = 0; i < s_MoveAnimationList.Count; ++i)
            {
                AnimationLoader aniLoader = s_MoveAnimationList[i];
                if (aniLoader != null && aniLoader.AssetReady == false)
                {
                    bEnd = false;
                    break;
                }
                bEnd = true;
            }
        }
    }

    /// <summary>
    /// Releases each stored entry once, which matches the one use taken per Add in
    /// LoadPlayerMoveAni. Afterwards it clears the list so the next load starts empty.
    /// </summary>
    static public void ReleasePlayerMoveAni()
    {
        for (int i = 0; i < s_MoveAnimationList.Count; ++i)
        {
            if (s_MoveAnimationList[i] != null)
            {
                s_MoveAnimationList[i].ReleaseAnimation();
            }
        }
        s_MoveAnimationList.Clear();
    }

    static public IEnumerator LoadWeddingOutAni(EMaskSex maskSex)
    {
        // Any mask value other than None selects the girl_ variants.
        if (maskSex != EMaskSex.None)
        { 
            // Bride and groom clips, both the proposal and the wait version, are loaded regardless
            // of the player's own role. GetCoupeQiuHun and GetCoupeQiuHunWait can return any of
            // these four names for the same maskSex class.
            s_WeddingOutAniList.Add(LoadAnimation("girl_a_bride_qiuhun"));
            s_WeddingOutAniList.Add(LoadAnimation("girl_a_bride_qiuhunwait"));
            s_WeddingOutAniList.Add(LoadAnimation("girl_a_groom_qiuhun"));
            s_WeddingOutAniList.Add(LoadAnimation("girl_a_groom_qiuhunwait"));

        }
        else
        {

           s_WeddingOutAniList.Add(LoadAnimation("a_bride_qiuhun"));
           s_WeddingOutAniList.Add(LoadAnimation("a_bride_qiuhunwait"));
           s_WeddingOutAniList.Add(LoadAnimation("a_groom_qiuhun"));
           s_WeddingOutAniList.Add(LoadAnimation("a_groom_qiuhunwait"));

        }

        bool bEnd = false;
        while (bEnd == false)
        {
            // The wait runs over the static list, so entries left over from an earlier call that
            // was not released are also awaited.
            yield return null;

            for (int i = 0; i < s_WeddingOutAniList.Count; ++i)
            {
                AnimationLoader aniLoader = s_WeddingOutAniList[i];
                if (aniLoader != null && aniLoader.AssetReady == false)
                {
                    bEnd = false;
                    break;
                }
                bEnd = true;
            }
        }
    }

    /// <summary>
    /// Calls ReleaseAnimation once per entry, including repeated loaders, and then empties the
    /// list.
    /// </summary>
    static public void ReleaseWeddingOutAni()
    {
        for (int i = 0; i < s_WeddingOutAniList.Count; ++i)
        {
            if (s_WeddingOutAniList[i] != null)
            {
                s_WeddingOutAniList[i].ReleaseAnimation();
            }
        }
        s_WeddingOutAniList.Clear();
    }

    /// <summary>
    /// The ten ceremony clips at the top and the eight boy and girl poses at the end are loaded in
    /// every case. maskSex only picks which sixteen pair and pose clips are added in between, so
    /// each call adds 34 entries.
    /// </summary>
    static public IEnumerator LoadWeddingInAni(EMaskSex maskSex)
    {
        s_WeddingInAniList.Add(LoadAnimation("w_bride_jinmen"));
        s_WeddingInAniList.Add(LoadAnimation("w_bride_walk_loop"));
        s_WeddingInAniList.Add(LoadAnimation("w_groom_wait"));
        s_WeddingInAniList.Add(LoadAnimation("w_guzhang"));
        s_WeddingInAniList.Add(LoadAnimation("w_huishou02"));
        s_WeddingInAniList.Add(LoadAnimation("w_lapao"));
        s_WeddingInAniList.Add(LoadAnimation("w_sahua"));
        s_WeddingInAniList.Add(LoadAnimation("w_wait01"));
        s_WeddingInAniList.Add(LoadAnimation("w_wait02"));
        s_WeddingInAniList.Add(LoadAnimation("w_groom"));

        if (maskSex != EMaskSex.None)
        {
            // Each masked clip has both a _girl and a _boy version so that both partners in the
            // pair have a clip.
            s_WeddingInAniList.Add(LoadAnimation("girl_marry_qianshou_girl"));
            s_WeddingInAniList.Add(LoadAnimation("girl_marry_duishi_girl"));
            s_WeddingInAniList.Add(LoadAnimation("girl_marry_jiewenxunhuan_girl"));
            s_WeddingInAniList.Add(LoadAnimation("girl_marry_jiewenfenkai_girl"));
            s_WeddingInAniList.Add(LoadAnimation("girl_marry_huishou_girl"));
            s_WeddingInAniList.Add(LoadAnimation("girl_marry_qianshou_boy"));
            s_WeddingInAniList.Add(LoadAnimation("girl_marry_duishi_boy"));
            s_WeddingInAniList.Add(LoadAnimation("girl_marry_jiewenxunhuan_boy"));
            s_WeddingInAniList.Add(LoadAnimation("girl_marry_jiewenfenkai_boy"));
            s_WeddingInAniList.Add(LoadAnimation("girl_marry_huishou_boy"));

            s_WeddingInAniList.Add(LoadAnimation("girl_w_bride_pose01"));
            s_WeddingInAniList.Add(LoadAnimation("girl_w_bride_pose02"));
            s_WeddingInAniList.Add(LoadAnimation("girl_w_bride_pose03"));

            s_WeddingInAniList.Add(LoadAnimation("girl_w_groom_pose01"));
            s_WeddingInAniList.Add(LoadAnimation("girl_w_groom_pose02"));
            s_WeddingInAniList.Add(LoadAnimation("girl_w_groom_pose03"));
        }
        else
        {
            // This branch adds the same ten actions and six poses as the masked one, named by
            // bride and groom instead.
            s_WeddingInAniList.Add(LoadAnimation("w_bride_qianshou"));
            s_WeddingInAniList.Add(LoadAnimation("w_bride_duishi"));
            s_WeddingInAniList.Add(LoadAnimation("w_bride_jiewen_loop"));
            s_WeddingInAniList.Add(LoadAnimation("w_bride_jiewenfenkai"));
            s_WeddingInAniList.Add(LoadAnimation("w_bride_huishou"));
            s_WeddingInAniList.Add(LoadAnimation("w_groom_qianshou"));
            s_WeddingInAniList.Add(LoadAnimation("w_groom_duishi"));
            s_WeddingInAniList.Add(LoadAnimation("w_groom_jiewen_loop"));
            s_WeddingInAniList.Add(LoadAnimation("w_groom_jiewenfenkai"));
            s_WeddingInAniList.Add(LoadAnimation("w_groom_huishou"));

            s_WeddingInAniList.Add(LoadAnimation("w_bride_pose01"));
            s_WeddingInAniList.Add(LoadAnimation("w_bride_pose02"));
            s_WeddingInAniList.Add(LoadAnimation("w_bride_pose03"));

            s_WeddingInAniList.Add(LoadAnimation("w_groom_pose01"));
            s_WeddingInAniList.Add(LoadAnimation("w_groom_pose02"));
            s_WeddingInAniList.Add(LoadAnimation("w_groom_pose03"));
        }
        // These boy and girl poses are added after the branch, so both mask cases load them.
        s_WeddingInAniList.Add(LoadAnimation("w_boy_pose01"));
        s_WeddingInAniList.Add(LoadAnimation("w_boy_pose02"));
        s_WeddingInAniList.Add(LoadAnimation("w_boy_pose03"));
        s_WeddingInAniList.Add(LoadAnimation("w_boy_pose04"));

        s_WeddingInAniList.Add(LoadAnimation("w_girl_pose01"));
        s_WeddingInAniList.Add(LoadAnimation("w_girl_pose02"));
        s_WeddingInAniList.Add(LoadAnimation("w_girl_pose03"));
        s_WeddingInAniList.Add(LoadAnimation("w_girl_pose04"));

        bool bEnd = false;
        while (bEnd == false)
        {
            yield return null;

            foreach (AnimationLoader aniLoader in s_WeddingInAniList)
            {
                if (aniLoader != null && aniLoader.AssetReady == false)
                {
                    bEnd = false;
                    break;
                }
                bEnd = true;
            }
        }
    }

    /// <summary>
    /// Releases all 34 entries of a completed LoadWeddingInAni, including those added by the branch
    /// for the mask in use, and clears the list.
    /// </summary>
    static public void ReleaseWeddingInAni()
    {
        for (int i = 0; i < s_WeddingInAniList.Count; ++i)
        {
            if (s_WeddingInAniList[i] != null)
            {
                s_WeddingInAniList[i].ReleaseAnimation();
            }
        }
        s_WeddingInAniList.Clear();
    }

    static public IEnumerator LoadWaitRoomAni()
    {
        // The three sit-down, sit-wait and stand-up steps are each loaded for both sexes, six
        // clips in all.
        s_WaitRoomAniList.Add(LoadAnimation(GetSitDownAni(false)));
        s_WaitRoomAniList.Add(LoadAnimation(GetSitDownAni(true)));
        s_WaitRoomAniList.Add(LoadAnimation(GetSitWaitAni(false)));
        s_WaitRoomAniList.Add(LoadAnimation(GetSitWaitAni(true)));
        s_WaitRoomAniList.Add(LoadAnimation(GetStandUpAni(false)));
        s_WaitRoomAniList.Add(LoadAnimation(GetStandUpAni(true)));

        bool bEnd = false;
        while (bEnd == false)
        {
            yield return null;

            for (int i = 0; i < s_WaitRoomAniList.Count; ++i)
            {
                AnimationLoader aniLoader = s_WaitRoomAniList[i];
                if (aniLoader != null && aniLoader.AssetReady == false)
                {
                    bEnd = false;
                    break;
                }
                bEnd = true;
            }
        }
    }

    /// <summary>
    /// Releases the six wait-room entries, or more if LoadWaitRoomAni ran several times, and clears
    /// the list.
    /// </summary>
    static public void ReleaseWaitRoomAni()
    {
        for (int i = 0; i < s_WaitRoomAniList.Count; ++i)
        {
            if (s_WaitRoomAniList[i] != null)
            {
                s_WaitRoomAniList[i].ReleaseAnimation();
            }
        }
        s_WaitRoomAniList.Clear();
    }

    static public IEnumerator LoadPersonlAllStandAni()
    {
        // The list is cleared before adding, so after this call it holds exactly these two
        // entries.
        s_PersonlAllStandAniList.Clear();
        // These clips have the same names as the two requested by LoadStandAni. They therefore
        // share loaders with it, and each call adds one more use.
        s_PersonlAllStandAniList.Add(LoadAnimation(GetStandActionAni(false)));
        s_PersonlAllStandAniList.Add(LoadAnimation(GetStandActionAni(true)));

        bool bEnd = false;
        while (bEnd == false)
        {
            yield return null;

            for (int i = 0; i < s_PersonlAllStandAniList.Count; ++i)
            {
                AnimationLoader aniLoader = s_PersonlAllStandAniList[i];
                if (aniLoader != null && aniLoader.AssetReady == false)
                {
                    bEnd = false;
                    break;
                }
                bEnd = true;
            }
        }
    }

    static public void ReleasePersonlAllStandAni()
    {
        for (int i = 0; i < s_PersonlAllStandAniList.Count; ++i)
        {
            if (s_PersonlAllStandAniList[i] != null)
            {
                s_PersonlAllStandAniList[i].ReleaseAnimation();
            }
        }
        s_PersonlAllStandAniList.Clear();
    }

    /// <summary>
    /// Loads every result that GetInStand1Ani, GetInStand2Ani, GetStand1Anim and GetStand2Ani can
    /// return. That lets the character-creation screen switch sex or mask without another load.
    /// </summary>
    static public IEnumerator LoadPersonalBoardAni()
    {
        s_PersonalBoardAniList.Clear();
        s_PersonalBoardAniList.Add(LoadAnimation("C_INSTAND01_BOY"));
        s_PersonalBoardAniList.Add(LoadAnimation("C_INSTAND01_GIRL"));
        s_PersonalBoardAniList.Add(LoadAnimation("C_INSTAND02_BOY"));
        s_PersonalBoardAniList.Add(LoadAnimation("C_INSTAND02_GIRL"));
        s_PersonalBoardAniList.Add(LoadAnimation("C_STAND01_BOY"));
        s_PersonalBoardAniList.Add(LoadAnimation("C_STAND01_GIRL"));
        s_PersonalBoardAniList.Add(LoadAnimation("C_STAND02_BOY"));
        s_PersonalBoardAniList.Add(LoadAnimation("C_STAND02_GIRL"));

        // The names are lowercased when resolved, so "GIRL_C_INSTAND01_BOY" reaches the same file
        // as "girl_c_instand01_boy" from the mask branches of GetInStand1Ani.
        s_PersonalBoardAniList.Add(LoadAnimation("GIRL_C_INSTAND01_BOY"));
        s_PersonalBoardAniList.Add(LoadAnimation("GIRL_C_INSTAND01_GIRL"));
        s_PersonalBoardAniList.Add(LoadAnimation("GIRL_C_INSTAND02_BOY"));
        s_PersonalBoardAniList.Add(LoadAnimation("GIRL_C_INSTAND02_GIRL"));
        s_PersonalBoardAniList.Add(LoadAnimation("GIRL_C_STAND01_BOY"));
        s_PersonalBoardAniList.Add(LoadAnimation("GIRL_C_STAND01_GIRL"));
        s_PersonalBoardAniList.Add(LoadAnimation("GIRL_C_STAND02_BOY"));
        s_PersonalBoardAniList.Add(LoadAnimation("GIRL_C_STAND02_GIRL"));

        bool bEnd = false;
        while (bEnd == false)
        {
            yield return null;

            for (int i = 0; i < s_PersonalBoardAniList.Count; ++i)
            {
                AnimationLoader aniLoader = s_PersonalBoardAniList[i];
                if (aniLoader != null && aniLoader.AssetReady == false)
                {
                    bEnd = false;
                    break;
                }
                bEnd = true;
            }
        }
    }

    static public void ReleasePersonalBoardAni()
    {
        for (int i = 0; i < s_PersonalBoardAniList.Count; ++i)
        {
            if (s_PersonalBoardAniList[i] != null)
            {
                s_PersonalBoardAniList[i].ReleaseAnimation();
            }
        }
        s_PersonalBoardAniList.Clear();
    }

    /// <summary>
    /// isMan selects the sex of the two round-start clips; the three guide clips have no sex
    /// variant.
    /// </summary>
    static public IEnumerator LoadNoviceTeachAni(bool isMan)
    {
        s_NoviceTeachAniList.Clear();
        s_NoviceTeachAniList.Add(LoadAnimation(GetDanceWinAni_Round1(isMan)));
        s_NoviceTeachAniList.Add(LoadAnimation(GetDanceWinAni_Round2(isMan)));
        s_NoviceTeachAniList.Add(LoadAnimation(GetGuideGoodAni()));
        s_NoviceTeachAniList.Add(LoadAnimation(GetGuideSocialAni()));
        s_NoviceTeachAniList.Add(LoadAnimation(GetGuideWaitAni()));

        bool bEnd = false;
        while (bEnd == false)
        {
            yield return null;

            for (int i = 0; i < s_NoviceTeachAniList.Count; ++i)
            {
                AnimationLoader aniLoader = s_NoviceTeachAniList[i];
                if (aniLoader != null && aniLoader.AssetReady == false)
                {
                    bEnd = false;
                    break;
                }
                bEnd = true;
            }
        }
    }

    /// <summary>
    /// An aniId outside 1 to 4 makes GetExhibitionAnimation log an error and return a null name.
    /// Callers should keep the id in that range before this call reaches LoadAnimation, which
    /// lowercases the name.
    /// </summary>
    static public IEnumerator LoadExhibitionAni(int aniId, bool isBoy)
    {
        AnimationLoader loader = LoadAnimation(GetExhibitionAnimation(aniId, isBoy));

        // Each request counts a use in LoadAnimation and adds its own entry, so
        // ReleaseExhibitionAni gives back every use; each one waits for the clip.
        if (loader != null)
        {
            s_ExhibitionAnilist.Add(loader);

            // Only this one loader is awaited, not the whole exhibition list.
            while (loader != null && loader.AssetReady == false)
            {
                yield return null;
            }
        }
    }

    /// <summary>
    /// Uses the same clip names as LoadStandAni and LoadPersonlAllStandAni, so it shares their
    /// loaders and adds one use each time.
    /// </summary>
    static public IEnumerator LoadStandActionAni(bool isBoy)
    {
        AnimationLoader loader = LoadAnimation(GetStandActionAni(isBoy));

        // As with the exhibition list, each request adds its own entry and waits for the clip.
        if (loader != null)
        {
            s_StandActionAniList.Add(loader);
            while (loader != null && loader.AssetReady == false)
            {
                yield return null;
            }
        }
    }

    /// <summary>
    /// animationId must be 1 to 4. GetTryOnAnimation logs an error and returns null outside that
    /// range.
    /// </summary>
    static public IEnumerator LoadMoMoMallAni(int animationId, bool isBoy)
    {
        AnimationLoader loader = LoadAnimation(GetTryOnAnimation(animationId, isBoy));

        // As with the exhibition list, each request adds its own entry and waits for the clip.
        if (loader != null)
        {
            s_MoMoMallAnilist.Add(loader);

            while (loader != null && loader.AssetReady == false)
            {
                yield return null;
            }
        }
    }

    /// <summary>
    /// The three clips have no sex variant. The list is cleared first, so it holds only these three
    /// after the call.
    /// </summary>
    static public IEnumerator LoadQiubiteAni()
    {
        s_QiubiteAniList.Clear();
        s_QiubiteAniList.Add(LoadAnimation(GetQiubiteWait1Ani()));
        s_QiubiteAniList.Add(LoadAnimation(GetQiubiteWait2Ani()));
        s_QiubiteAniList.Add(LoadAnimation(GetQiubiteWait3Ani()));

        bool bEnd = false;
        while (bEnd == false)
        {
            yield return null;

            for (int i = 0; i < s_QiubiteAniList.Count; ++i)
            {
                AnimationLoader aniLoader = s_QiubiteAniList[i];
                if (aniLoader != null && aniLoader.AssetReady == false)
                {
                    bEnd = false;
                    break;
                }
                bEnd = true;
            }
        }
    }

    /// <summary>
    /// Gives back every use collected by repeated LoadStandActionAni calls, one per entry, and then
    /// clears the list.
    /// </summary>
    static public void ReleaseStandActionAni()
    {
        for (int i = 0; i < s_StandActionAniList.Count; ++i)
        {
            if (s_StandActionAniList[i] != null)
            {
                s_StandActionAniList[i].ReleaseAnimation();
            }
        }
        s_StandActionAniList.Clear();
    }

    /// <summary>
    /// Releases one use per LoadMoMoMallAni request, even when several requests returned the same
    /// loader.
    /// </summary>
    static public void ReleaseMoMoMallAni()
    {
        for (int i = 0; i < s_MoMoMallAnilist.Count; ++i)
        {
            if (s_MoMoMallAnilist[i] != null)
            {
                s_MoMoMallAnilist[i].ReleaseAnimation();
            }
        }
        s_MoMoMallAnilist.Clear();
    }

    /// <summary>
    /// Releases one use per LoadExhibitionAni request and clears the list so the next requests
    /// start fresh.
    /// </summary>
    static public void ReleaseExhibitionAni()
    {

        for (int i = 0; i < s_ExhibitionAnilist.Count; ++i)
        {
            if (s_ExhibitionAnilist[i] != null)
            {
                s_ExhibitionAnilist[i].ReleaseAnimation();
            }
        }
        s_ExhibitionAnilist.Clear();
    }

    /// <summary>
    /// Releases the five clips of the last LoadNoviceTeachAni call and clears the list.
    /// </summary>
    static public void ReleaseNoviceTeachAni()
    {
        for (int i = 0; i < s_NoviceTeachAniList.Count; ++i)
        {
            if (s_NoviceTeachAniList[i] != null)
            {
                s_NoviceTeachAniList[i].ReleaseAnimation();
            }
        }
        s_NoviceTeachAniList.Clear();
    }

    /// <summary>
    /// Releases the three clips of the last LoadQiubiteAni call and clears the list.
    /// </summary>
    static public void ReleaseQiubiteAni()
    {
        for (int i = 0; i < s_QiubiteAniList.Count; ++i)
        {
            if (s_QiubiteAniList[i] != null)
            {
                s_QiubiteAniList[i].ReleaseAnimation();
            }
        }
        s_QiubiteAniList.Clear();
    }
    #endregion

    #region getAniName
    /// <summary>
    /// Each sex-based name helper returns the _boy clip when isMan is true and the _girl clip
    /// otherwise.
    /// </summary>
    static public string GetWalkAni(bool isMan)
    {
        if (isMan)
        {
            return "t_walk_boy";
        }
        else
        {
            return "t_walk_girl";
        }
    }

    static public string GetStandAni(bool isMan)
    {
        if (isMan)
        {
            return "t_waitstand_boy";
        }
        else
        {
            return "t_waitstand_girl";
        }
    }

    static public string GetStandActionAni(bool isMan)
    {
        if (isMan)
        {
            return "t_spwait01_boy";
        }
        else
        {
            return "t_spwait01_girl";
        }
    }

    static public string GetSitDownAni(bool isMan)
    {
        if (isMan)
        {
            return "t_sitdown_boy";
        }
        else
        {
            return "t_sitdown_girl";
        }
    }

    static public string GetSitWaitAni(bool isMan)
    {
        if (isMan)
        {
            return "t_sitwait_boy";
        }
        else
        {
            return "t_sitwait_girl";
        }
    }

    static public string GetStandUpAni(bool isMan)
    {
        if (isMan)
        {
            return "t_standup_boy";
        }
        else
        {
            return "t_standup_girl";
        }
    }

    /// <summary>
    /// When maskSex is None, isMan picks the clip and isSelfMask is ignored. Otherwise isMan is
    /// ignored and the result depends on maskSex and isSelfMask. For example, Female with
    /// isSelfMask false goes to the last branch and returns "girl_c_instand01_boy".
    /// </summary>
    static public string GetInStand1Ani(bool isMan, EMaskSex maskSex, bool isSelfMask)
    { 
        if (maskSex == EMaskSex.None)
        {
            if (isMan)
            {
                return "C_INSTAND01_BOY";
            }
            else
            {
                return "C_INSTAND01_GIRL";
            }
        }
        else if (maskSex == EMaskSex.Male)
        {
            if (isSelfMask)
            {
                return "girl_c_instand01_boy";
            }
            else
            {
                return "girl_c_instand01_girl";
            }
        }
        else
        {
            if (isSelfMask)
            {
                return "girl_c_instand01_girl";
            }
            else
            {
                return "girl_c_instand01_boy";
            }
        }
    }

    /// <summary>
    /// Follows the same mask table as GetInStand1Ani for the second in-stand clip.
    /// </summary>
    static public string GetInStand2Ani(bool isMan, EMaskSex maskSex, bool isSelfMask)
    {
        if (maskSex == EMaskSex.None)
        {
            if (isMan)
            {
                return "C_INSTAND02_BOY";
            }
            else
            {
                return "C_INSTAND02_GIRL";
            }
        }
        else if (maskSex == EMaskSex.Male)
        {
            if (isSelfMask)
            {
                return "girl_c_instand02_boy";
            }
            else
            {
                return "girl_c_instand02_girl";
            }
        }
        else
        {
            if (isSelfMask)
            {
                return "girl_c_instand02_girl";
            }
            else
            {
                return "girl_c_instand02_boy";
            }
        }
    }

    /// <summary>
    /// Follows the same mask table as GetInStand1Ani, using the stand01 clips.
    /// </summary>
    static public string GetStand1Anim(bool isMan, EMaskSex maskSex, bool isSelfMask)
    {
        if (maskSex == EMaskSex.None)
        {
            if (isMan)
            {
                return "C_STAND01_BOY";
            }
            else
            {
                return "C_STAND01_GIRL";
            }
        }
        else if (maskSex == EMaskSex.Male)
        {
            if (isSelfMask)
            {
                return "girl_c_stand01_boy";
            }
            else
            {
                return "girl_c_stand01_girl";
            }
        }
        else
        {
            if (isSelfMask)
            {
                return "girl_c_stand01_girl";
            }
            else
            {
                return "girl_c_stand01_boy";
            }
        }
    }

    /// <summary>
    /// Follows the same mask table as GetInStand1Ani, using the stand02 clips.
    /// </summary>
    static public string GetStand2Ani(bool isMan, EMaskSex maskSex, bool isSelfMask)
    {
        if (maskSex == EMaskSex.None)
        {
            if (isMan)
            {
                return "C_STAND02_BOY";
            }
            else
            {
                return "C_STAND02_GIRL";
            }
        }
        else if (maskSex == EMaskSex.Male)
        {
            if (isSelfMask)
            {
                return "girl_c_stand02_boy";
            }
            else
            {
                return "girl_c_stand02_girl";
            }
        }
        else
        {
            if (isSelfMask)
            {
                return "girl_c_stand02_girl";
            }
            else
            {
                return "girl_c_stand02_boy";
            }
        }
    }

    /// <summary>
    /// Maps ids 1 to 4 to T_Stand01 to T_Stand04 with a _boy or _girl suffix. For example, 3 with
    /// isMan false gives "T_Stand03_girl". The range check comes first, so the final else only ever
    /// sees id 4.
    /// </summary>
    static public string GetTryOnAnimation(int animationId, bool isMan)
    {
        if (animationId < 1 || animationId > 4)
        {
            GlobalFunc.LogError("try On animation id is not exist: " + animationId);
            return null;
        }
        if (animationId == 1)
        {
            return (isMan == true) ? "T_Stand01_boy" : "T_Stand01_girl";
        }
        else if (animationId == 2)
        {
            return (isMan == true) ? "T_Stand02_boy" : "T_Stand02_girl";
        }
        else if (animationId == 3)
        {
            return (isMan == true) ? "T_Stand03_boy" : "T_Stand03_girl";
        }
        else
        {
            return (isMan == true) ? "T_Stand04_boy" : "T_Stand04_girl";
        }
    }

    /// <summary>
    /// Maps ids 1 to 4 to the P_Pose clips. Any other id falls past every branch, logs an error and
    /// returns null.
    /// </summary>
    static public string GetExhibitionAnimation(int animationId, bool isMan)
    {
        if (animationId == 1)
        {
            return isMan == true ? "P_Pose01_boy" : "P_Pose01_girl";
        }
        else if (animationId == 2)
        {
            return isMan == true ? "P_Pose02_boy" : "P_Pose02_girl";
        }
        else if (animationId == 3)
        {
            return isMan == true ? "P_Pose03_boy" : "P_Pose03_girl";
        }
        else if (animationId == 4)
        {
            return isMan == true ? "P_Pose04_boy" : "P_Pose04_girl";
        }
        GlobalFunc.LogError("exhibition animationId is not exist: " + animationId);
        return null;
    }

    static public string GetIdlePoseAni(bool isMan)
    {
        if (isMan)
        {
            return "c_idlepose_boy";
        }
        else
        {
            return "c_idlepose_girl";
        }
    }

    /// <summary>
    /// This helper tests Female explicitly, the reverse of GetInStand1Ani. For Female the
    /// self-masked player gets the bride clip. The final else, which covers Male, gives the
    /// self-masked player the groom clip. For example, Male with isSelfMask true returns
    /// "girl_a_groom_qiuhun".
    /// </summary>
    static public string GetCoupeQiuHun(bool isMan, EMaskSex maskSex, bool isSelfMask)
    {
        if (maskSex == EMaskSex.None)
        {
            if (isMan)
            {
                return "a_groom_qiuhun";
            }
            else
            {
                return "a_bride_qiuhun";
            }
        }
        else if (maskSex == EMaskSex.Female)
        {
            if (isSelfMask)
            {
                return "girl_a_bride_qiuhun";
            }
            else
            {
                return "girl_a_groom_qiuhun";
            }
        }
        else
        {
            if (isSelfMask)
            {
                return "girl_a_groom_qiuhun";
            }
            else
            {
                return "girl_a_bride_qiuhun";
            }
        }
    }

    /// <summary>
    /// Follows the same mask table as GetCoupeQiuHun, returning the qiuhunwait clips that
    /// LoadWeddingOutAni also loads.
    /// </summary>
    static public string GetCoupeQiuHunWait(bool isMan, EMaskSex maskSex, bool isSelfMask)
    {
        if (maskSex == EMaskSex.None)
        {
            if (isMan)
            {
                return "a_groom_qiuhunwait";
            }
            else
            {
                return "a_bride_qiuhunwait";
            }
        }
        else if (maskSex == EMaskSex.Female)
        {
            if (isSelfMask)
            {
                return "girl_a_bride_qiuhunwait";
            }
            else
            {
                return "girl_a_groom_qiuhunwait";
            }
        }
        else
        {
            if (isSelfMask)
            {
                return "girl_a_groom_qiuhunwait";
            }
            else
            {
                return "girl_a_bride_qiuhunwait";
            }
        }
    }

    static public string GetDanceMissAni(bool isMan)
    {
        if (isMan)
        {
            return "t_miss_boy";
        }
        else
        {
            return "t_miss_girl";
        }
    }

    /// <summary>
    /// This clip and the round-2 clip are loaded by LoadNoviceTeachAni for the sex it is given.
    /// </summary>
    static public string GetDanceWinAni_Round1(bool isMan)
    {
        if (isMan)
        {
            return "t_start01_boy";
        }
        else
        {
            return "t_start01_girl";
        }
    }

    static public string GetDanceWinAni_Round2(bool isMan)
    {
        if (isMan)
        {
            return "t_start02_boy";
        }
        else
        {
            return "t_start02_girl";
        }
    }

    static public string GetGuideWaitAni()
    {
        return "t_wait_guide";
    }

    static public string GetGuideGoodAni()
    {
        return "t_good_guide";
    }

    static public string GetGuideSocialAni()
    {
        return "t_social01_guide";
    }

    static public string GetWinAni(bool isMan)
    {
        if (isMan)
        {
            return "t_win_boy";
        }
        else
        {
            return "t_win_girl";
        }
    }

    static public string GetWin2Ani(bool isMan)
    {
        if (isMan)
        {
            return "t_win02_boy";
        }
        else
        {
            return "t_win02_girl";
        }
    }

    static public string GetLoserAni(bool isMan)
    {
        if (isMan)
        {
            return "t_loser_boy";
        }
        else
        {
            return "t_loser_girl";
        }
    }

    static public string GetLoser2Ani(bool isMan)
    {
        if (isMan)
        {
            return "t_loser02_boy";
        }
        else
        {
            return "t_loser02_girl";
        }
    }

    /// <summary>
    /// Random.Range with integer bounds excludes the upper bound, so rd is 0 or 1 and each win clip
    /// is picked with about even chance.
    /// </summary>
    static public string GetWinAniRandom(bool isMan)
    {
        string animName = string.Empty;
        int rd = UnityEngine.Random.Range(0, 2);
        if (rd == 0)
        {
            animName = GetWinAni(isMan);
        }
        else
        {
            animName = GetWin2Ani(isMan);
        }

        return animName;
    }

    static public string GetLoserAniRandom(bool isMan)
    {
        string animName = string.Empty;
        int rd = 0;
        if (rd == 0)
        {
            animName = GetLoserAni(isMan);
        }
        else
        {
            animName = GetLoser2Ani(isMan);
        }

        return animName;
    }

    /// <summary>
    /// The three qiubite names are the clips loaded by LoadQiubiteAni.
    /// </summary>
    static public string GetQiubiteWait1Ani()
    {
        return "qiubite_wait";
    }

    static public string GetQiubiteWait2Ani()
    {
        return "qiubite_spwait01";
    }

    static public string GetQiubiteWait3Ani()
    {
        return "qiubite_spwait02";
    }
    #endregion
}
