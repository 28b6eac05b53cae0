/*
 * Drives a player's body animation through two systems: a legacy Animation component that holds
 * named clip states, and an Animator whose layers 0, 1 and 2 carry dance, miss and showtime.
 * AttachTo must run first, since every clip helper reads the owner player to choose male or female
 * assets and to reach the body node. The Add methods register loaded clips under fixed state
 * names, some of them tracked in lists so the Remove methods can drop them later. The Play methods
 * cross-fade to those states, often queuing a return to Stand. Static coroutines load one shared
 * dance controller and the team clips, while UpdateDanceAni and the showtime methods move Animator
 * layer weights through FadeTo.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerAni : MonoBehaviour
{
    /// <summary>
    /// Changed only through the property setter and the PlayerMoveType overload of
    /// ChangePlayerAnimation; the string overload leaves it as it is.
    /// </summary>
    private PlayerMoveType m_CurMoveType = PlayerMoveType.Stand;
    /// <summary>
    /// These are state names in the legacy Animation component, not asset paths. PrepareWaitRoomAni
    /// fills the sit and stand-up states, and _AddAniClip or the teacher branch of
    /// PrepareNoviceTeachAni fills Stand.
    /// </summary>
    private const string Stand = "Stand";
    private const string SitDown = "SitDown";
    private const string SitWait = "SitWait";
    private const string StandUp = "StandUp";
    /// <summary>
    /// Cached by AddMovingScript so that RemoveMoveingScript destroys exactly these components.
    /// </summary>
    private CapsuleCollider playerCollider;
    private Rigidbody playerRigidbody;
    private GamePlayer m_OwnerPlayer = null;
    private Animation m_OwnerAni = null;
    private Animator m_OwnerAnimator = null;
    /// <summary>
    /// Cleared by PlayDanceAni and updated by UpdateDanceAni; the showtime methods read it to
    /// decide whether the solo showtime runs and which layer regains weight afterwards.
    /// </summary>
    private bool m_isMissing = false;
    /// <summary>
    /// Static, so one tempo is shared by every player; it is set by SetAniBPM or
    /// PrepareDanceRoomAni and divided by s_AniBpm to get the Animator speed.
    /// </summary>
    private static float s_CurAniBpm;
    /// <summary>
    /// Shared by all players once PrepareDanceRoomAni finishes; ParseDanceRoomAniData assigns it to
    /// each player's Animator.
    /// </summary>
    private static RuntimeAnimatorController m_AnimatorController = null;
    public static float s_StandActionPeriod = 30f;
    /// <summary>
    /// Reference tempo: a current BPM of 120 plays the dance at speed 1.
    /// </summary>
    private static float s_AniBpm = 120f;
    private Coroutine m_Layer0Cor = null;
    private Coroutine m_Layer1Cor = null;
    /// <summary>
    /// Together with m_SingleAni, remembers the flags from PlayDanceAni so StopShowTimeAni can
    /// restore the parameters a love showtime overwrote.
    /// </summary>
    private bool m_IsBoyAni = false;
    private int m_CurLayer = 0;
    /// <summary>
    /// Names of states that RemoveAllAnimation and PlayerJustStand strip from the Animation
    /// component; only the Add methods that append here create removable states, and the others
    /// persist.
    /// </summary>
    private List<string> m_AllAni = new List<string>();
    /// <summary>
    /// Win states added by the student branch of PrepareNoviceTeachAni and removed by
    /// RemoveNoviceTeachAni.
    /// </summary>
    private List<string> m_NoviceTeachAnis = new List<string>();
    private bool m_SingleAni = true;
    /// <summary>
    /// True from a started showtime until StopShowTimeAni runs; while it is set, UpdateDanceAni
    /// makes no changes.
    /// </summary>
    private bool m_InShowTime = false;
    public bool InShowTime
    {
        get
        {
            return m_InShowTime;
        }
        set
        {
            m_InShowTime = value;
        }
    }
    public PlayerMoveType CurMoveType
    {
        get
        {
            return m_CurMoveType;
        }
        set
        {
            m_CurMoveType = value;
        }
    }
    public Animation OwnerAni
    {
        get
        {
            // Adds an Animation component on first use if none is held, so callers always get a
            // component; m_OwnerPlayer must already be set.
            if (m_OwnerAni == null)
            {
                m_OwnerAni = m_OwnerPlayer.RoleBody.BodyNode.gameObject.AddComponent<Animation>();
            }
            return m_OwnerAni;
        }
    }
    private Animator OwnerAnimator
    {
        get
        {
            // The GetComponent result is cached only once it is non-null, so a body without an
            // Animator is looked up again on every access.
            if (m_OwnerAnimator == null)
            {
                m_OwnerAnimator = m_OwnerPlayer.RoleBody.BodyNode.gameObject.GetComponent<Animator>();
            }
            return m_OwnerAnimator;
        }
    }

    public void AttachTo(GamePlayer ownerPlayer)
    {
        m_OwnerPlayer = ownerPlayer;
        // Reuses the body node's existing legacy Animation component when there is one and adds
        // one otherwise.
        m_OwnerAni = m_OwnerPlayer.RoleBody.BodyNode.animation;
        if (m_OwnerAni == null)
        {
            m_OwnerAni = m_OwnerPlayer.RoleBody.BodyNode.gameObject.AddComponent<Animation>();
        }
        // Runs only after m_OwnerPlayer is set, because the stand clip is chosen by the player's
        // sex.
        _AddAniClip();
    }

    private void _AddAniClip()
    {
        // Loads the male or female stand clip and registers it as the looping Stand state.
        AnimationClip clip = AnimationLoader.GetAnimation(AnimationLoader.GetStandAni(m_OwnerPlayer.PlayerAttr.AttrData.IsBoy()));
        if (clip)
        {
            OwnerAni.AddClip(clip, Stand);
            OwnerAni[Stand].wrapMode = WrapMode.Loop;
            OwnerAni[Stand].layer = 1;
            OwnerAni[Stand].weight = 1;
            // Stand is a string, so this picks the string overload: it cross-fades to Stand and
            // queues Stand again, and m_CurMoveType stays unchanged.
            ChangePlayerAnimation(Stand);
        }
        else
        {
            GlobalFunc.LogError("没有加载到这个资源：" + AnimationLoader.GetStandAni(m_OwnerPlayer.PlayerAttr.AttrData.IsBoy()));
        }
    }

    public void Reset()
    {
        // Stops a pending showtime poll so that StopShowTimeAni does not fire after the controller
        // is cleared.
        if (IsInvoking("UpdateCheckEnd"))
        {
            CancelInvoke("UpdateCheckEnd");
        }
        // Cleared so that ParseDanceRoomAniData can assign a fresh controller for the next dance.
        OwnerAnimator.runtimeAnimatorController = null;
    }

    public bool IsPlaying(string name)
    {
        return OwnerAni.IsPlaying(name);
    }

    public void Stop(string name)
    {
        OwnerAni.Stop(name);
    }

    public void Stop()
    {
        OwnerAni.Stop();
    }

    public void AddAniClip(string aniName, string newName)
    {
        // The clip is loaded by aniName but played under newName, and no wrap mode is set here,
        // unlike the other helpers.
        AnimationClip clip = AnimationLoader.GetAnimation(aniName);
        if (clip)
        {
            OwnerAni.AddClip(clip, newName);
            OwnerAni[newName].layer = 1;
            OwnerAni[newName].weight = 1;
            // Tracked so that RemoveAllAnimation and PlayerJustStand can drop it; a missing clip
            // adds nothing to the list.
            m_AllAni.Add(newName);
        }
        else
        {
            GlobalFunc.LogError("没有加载到这个资源：" + aniName);
        }
    }

    public void AddInStand1Ani(EMaskSex maskSex)
    {
        // isMaster comes from the player's own mask sex, while maskSex is the mask passed in; both
        // help select the asset path.
        bool isMan = m_OwnerPlayer.PlayerAttr.AttrData.IsBoy();
        bool isMaster = m_OwnerPlayer.PlayerAttr.AttrData.MaskSex != EMaskSex.None;
        string aniPath = AnimationLoader.GetInStand1Ani(isMan, maskSex, isMaster);
        AnimationClip clip = AnimationLoader.GetAnimation(aniPath);
        if (clip != null)
        {
            // Not tracked in m_AllAni, so this one-shot state survives RemoveAllAnimation.
            // PlayInStand1 needs both it and Stand01 registered first.
            OwnerAni.AddClip(clip, "InStand01");
            OwnerAni["InStand01"].wrapMode = WrapMode.Once;
            OwnerAni["InStand01"].layer = 1;
            OwnerAni["InStand01"].weight = 1.0f;
        }
        else
        {
            GlobalFunc.LogError("没有加载到这个资源：" + aniPath);
        }
    }

    public void AddInStand2Ani(EMaskSex maskSex)
    {
        bool isMan = m_OwnerPlayer.PlayerAttr.AttrData.IsBoy();
        bool isMaster = m_OwnerPlayer.PlayerAttr.AttrData.MaskSex != EMaskSex.None;
        string aniPath = AnimationLoader.GetInStand2Ani(isMan, maskSex, isMaster);
        AnimationClip clip = AnimationLoader.GetAnimation(aniPath);
        if (clip != null)
        {
            OwnerAni.AddClip(clip, "InStand02");
            OwnerAni["InStand02"].wrapMode = WrapMode.Once;
            OwnerAni["InStand02"].layer = 1;
            OwnerAni["InStand02"].weight = 1.0f;
        }
        else
        {
            GlobalFunc.LogError("没有加载到这个资源：" + aniPath);
        }
    }

    public void AddStand1Ani(EMaskSex maskSex)
    {
        bool isMan = m_OwnerPlayer.PlayerAttr.AttrData.IsBoy();
        bool isMaster = m_OwnerPlayer.PlayerAttr.AttrData.MaskSex != EMaskSex.None;
        string aniPath = AnimationLoader.GetStand1Anim(isMan, maskSex, isMaster);
        AnimationClip clip = AnimationLoader.GetAnimation(aniPath);
        if (clip != null)
        {
            // Looping state that PlayInStand1 queues after InStand01 and that PlayStand1 plays
            // directly.
            OwnerAni.AddClip(clip, "Stand01");
            OwnerAni["Stand01"].wrapMode = WrapMode.Loop;
            OwnerAni["Stand01"].layer = 1;
            OwnerAni["Stand01"].weight = 1.0f;
        }
        else
        {
            GlobalFunc.LogError("没有加载到这个资源：" + aniPath);
        }
    }

    public void AddStand2Ani(EMaskSex maskSex)
    {
        bool isMan = m_OwnerPlayer.PlayerAttr.AttrData.IsBoy();
        bool isMaster = m_OwnerPlayer.PlayerAttr.AttrData.MaskSex != EMaskSex.None;
        string aniPath = AnimationLoader.GetStand2Ani(isMan, maskSex, isMaster);
        AnimationClip clip = AnimationLoader.GetAnimation(aniPath);
        if (clip != null)
        {
            // Looping partner of InStand02, used by PlayInStand2 and PlayStand2.
            OwnerAni.AddClip(clip, "Stand02");
            OwnerAni["Stand02"].wrapMode = WrapMode.Loop;
            OwnerAni["Stand02"].layer = 1;
            OwnerAni["Stand02"].weight = 1.0f;
        }
        else
        {
            GlobalFunc.LogError("没有加载到这个资源：" + aniPath);
        }
    }

    public void AddExhibitonAnimation(bool isMan, int id)
    {
        // For example, id 3 gives the state ExhibitonAnimation3. If a state of that name already
        // exists the call does nothing, so repeated plays load the clip only once.
        string aniName = "ExhibitonAnimation" + id;
        if (OwnerAni[aniName] != null)
        {
            return;
        }
        AnimationClip clip;
        string exhibitionAni = string.Empty;
        // Ids outside 1 to 4 return without loading or logging; PlayExhibitionAnimation logs them
        // instead.
        if (id <= 4 && id >= 1)
        {
            clip = AnimationLoader.GetAnimation(AnimationLoader.GetExhibitionAnimation(id, isMan));
            exhibitionAni = AnimationLoader.GetExhibitionAnimation(id, isMan);
        }
        else
        {
            return;
        }
        if (clip != null)
        {
            OwnerAni.AddClip(clip, aniName);
            OwnerAni[aniName].wrapMode = WrapMode.Once;
            OwnerAni[aniName].layer = 1;
            OwnerAni[aniName].weight = 1.0f;
        }
        else
        {
            GlobalFunc.LogError("没有加载到这个资源：" + exhibitionAni);
        }
    }

    public void AddTryOnAnimation(bool isMan, int id)
    {
        // Follows the same pattern as the exhibition states: one state per id from 1 to 4, added
        // only once.
        string aniName = "TryOnAnimation" + id;
        if (OwnerAni[aniName] != null)
        {
            return;
        }
        AnimationClip clip;
        string tryOnAni = string.Empty;
        if (id <= 4 && id >= 1)
        {
            clip = AnimationLoader.GetAnimation(AnimationLoader.GetTryOnAnimation(id, isMan));
            tryOnAni = AnimationLoader.GetTryOnAnimation(id, isMan);
        }
        else
        {
            return;
        }
        if (clip != null)
        {
            OwnerAni.AddClip(clip, aniName);
            OwnerAni[aniName].wrapMode = WrapMode.Once;
            OwnerAni[aniName].layer = 1;
            OwnerAni[aniName].weight = 1.0f;
        }
        else
        {
            GlobalFunc.LogError("没有加载到这个资源：" + tryOnAni);
        }
    }

    public void AddStandAction()
    {
        // Returns early once the state exists, so PlayStandAction can call this on every play.
        if (OwnerAni["StandAction"] != null)
        {
            return;
        }
        AnimationClip clip = AnimationLoader.GetAnimation(AnimationLoader.GetStandActionAni(m_OwnerPlayer.PlayerAttr.AttrData.Sex == Protocols.ESex.Male));
        if (clip != null)
        {
            OwnerAni.AddClip(clip, "StandAction");
            OwnerAni["StandAction"].wrapMode = WrapMode.Once;
            OwnerAni["StandAction"].layer = 1;
            OwnerAni["StandAction"].weight = 1.0f;
        }
        else
        {
            GlobalFunc.LogError("没有加载到这个资源：" + AnimationLoader.GetStandActionAni(true));
        }
    }

    public void AddIdlePoseAni(bool isMan)
    {
        AnimationClip clip = AnimationLoader.GetAnimation(AnimationLoader.GetIdlePoseAni(isMan));
        if (clip != null)
        {
            OwnerAni.AddClip(clip, "IdlePose");
            OwnerAni["IdlePose"].wrapMode = WrapMode.Loop;
            // Layer 2 sits above the layer-1 states, so in legacy Animation blending this pose
            // takes weight before them while it plays.
            OwnerAni["IdlePose"].layer = 2;
            OwnerAni["IdlePose"].weight = 1.0f;
        }
        else
        {
            GlobalFunc.LogError("没有加载到这个资源：" + AnimationLoader.GetIdlePoseAni(true));
        }
    }

    public void AddMoveAni()
    {
        // Registered under the enum name, so ChangePlayerAnimation(PlayerMoveType.Walk) finds it
        // as "Walk".
        AnimationClip moveClip = AnimationLoader.GetAnimation(AnimationLoader.GetWalkAni(m_OwnerPlayer.PlayerAttr.AttrData.IsBoy()));
        if (moveClip)
        {
            OwnerAni.AddClip(moveClip, PlayerMoveType.Walk.ToString());
            OwnerAni[PlayerMoveType.Walk.ToString()].wrapMode = WrapMode.Loop;
            OwnerAni[PlayerMoveType.Walk.ToString()].layer = 1;
            OwnerAni[PlayerMoveType.Walk.ToString()].weight = 1;
            m_AllAni.Add(PlayerMoveType.Walk.ToString());
        }
        else
        {
            GlobalFunc.LogError("没有加载到这个资源：" + AnimationLoader.GetWalkAni(m_OwnerPlayer.PlayerAttr.AttrData.IsBoy()));
        }
    }

    public void AddWeddingOutCoupleAni(EMaskSex maskSex)
    {
        bool isMan = m_OwnerPlayer.PlayerAttr.AttrData.IsBoy();
        bool isMaster = m_OwnerPlayer.PlayerAttr.AttrData.MaskSex != EMaskSex.None;
        // The one-shot proposal clip and its looping wait clip load independently, so a missing
        // first clip still lets the second register; both go into m_AllAni.
        string qiuHun = AnimationLoader.GetCoupeQiuHun(isMan, maskSex, isMaster);
        AnimationClip clip = AnimationLoader.GetAnimation(qiuHun);
        if (clip)
        {
            OwnerAni.AddClip(clip, "qiuhun");
            OwnerAni["qiuhun"].wrapMode = WrapMode.Once;
            OwnerAni["qiuhun"].layer = 1;
            OwnerAni["qiuhun"].weight = 1;
            m_AllAni.Add("qiuhun");
        }
        else
        {
            GlobalFunc.LogError("没有加载到这个资源：" + qiuHun);
        }
        string qiuHunWait = AnimationLoader.GetCoupeQiuHunWait(isMan, maskSex, isMaster);
        clip = AnimationLoader.GetAnimation(qiuHunWait);
        if (clip)
        {
            OwnerAni.AddClip(clip, "qiuhunwait");
            OwnerAni["qiuhunwait"].wrapMode = WrapMode.Loop;
            OwnerAni["qiuhunwait"].layer = 1;
            OwnerAni["qiuhunwait"].weight = 1;
            m_AllAni.Add("qiuhunwait");
        }
        else
        {
            GlobalFunc.LogError("没有加载到这个资源：" + qiuHunWait);
        }
    }

    public void AddMovingScript()
    {
        GameObject go = m_OwnerPlayer.gameObject;
        playerCollider = go.GetComponent<CapsuleCollider>();
        if (playerCollider == null)
        {
            playerCollider = go.AddComponent<CapsuleCollider>();
        }

        // The capsule runs along the local Y axis (direction 1). With a center of 0.87 and a
        // height of 1.8 it spans about -0.03 to 1.77, with a radius of 0.2.
        playerCollider.center = new Vector3(0, 0.87f, 0);
        playerCollider.radius = 0.2f;
        playerCollider.height = 1.8f;
        playerCollider.direction = 1;
        playerRigidbody = go.GetComponent<Rigidbody>();
        if (playerRigidbody == null)
        {
            playerRigidbody = go.AddComponent<Rigidbody>();
        }
        else
        {
            // An existing Rigidbody is kept and configured the same way; only a log entry marks
            // the repeat.
            GlobalFunc.Log("double addcommponent rigidbody");
        }
        playerRigidbody.useGravity = true;
        // Freezing X and Z rotation lets physics push the body without tipping it, while turning
        // about Y stays free.
        playerRigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;//刚体
        // Stores the motor on the owner player, reusing one already on the object if present.
        m_OwnerPlayer.MovementMotor = go.GetComponent<PlayerMovementMotor>();
        if (m_OwnerPlayer.MovementMotor == null)
        {
            m_OwnerPlayer.MovementMotor = go.AddComponent<PlayerMovementMotor>();
        }
        if (go.GetComponent<AnimationMoveController>() == null)
        {
            go.AddComponent<AnimationMoveController>();
        }
        // Only the main role gets a PlayerMoveController; other players get just the motor and the
        // animation controller.
        if (m_OwnerPlayer.IsMainRole && go.GetComponent<PlayerMoveController>() == null)
        {
            go.AddComponent<PlayerMoveController>();
        }
    }

    public void RemoveMoveingScript()
    {
        GameObject go = m_OwnerPlayer.gameObject;
        if (go != null)
        {
            // Object.Destroy takes effect at the end of the frame, so these components still exist
            // for the rest of this frame.
            AnimationMoveController amc = go.GetComponent<AnimationMoveController>();
            if (amc != null)
            {
                Object.Destroy(amc);
            }
            PlayerMovementMotor playerMovementMotor = go.GetComponent<PlayerMovementMotor>();
            if (playerMovementMotor != null)
            {
                Object.Destroy(playerMovementMotor);
            }
            // The rigidbody and collider are removed through the references AddMovingScript
            // cached, not by looking them up.
            if (playerRigidbody != null)
            {
                Object.Destroy(playerRigidbody);
            }
            if (playerCollider != null)
            {
                Object.Destroy(playerCollider);
            }
            if (m_OwnerPlayer.IsMainRole)
            {
                PlayerMoveController pmc = go.GetComponent<PlayerMoveController>();
                if (pmc != null)
                {
                    Object.Destroy(pmc);
                }
            }
        }
    }

    public void ChangePlayerAnimation(PlayerMoveType moveType)
    {
        // The enum member name is the state name; for example, PlayerMoveType.Stand plays the
        // Stand state registered by _AddAniClip.
        m_CurMoveType = moveType;
        OwnerAni.CrossFade(moveType.ToString());
    }

    public void PrepareNoviceTeachAni(bool isTeacher)
    {
        if (isTeacher)
        {
            // Teacher branch: the guide-wait clip replaces the stand clip under the Stand state
            // name, so any later return to Stand plays it.
            AnimationClip standClip = OwnerAni.GetClip(AnimationLoader.GetStandAni(m_OwnerPlayer.PlayerAttr.AttrData.IsBoy()));
            if (standClip != null)
            {
                OwnerAni.RemoveClip(standClip);
            }
            AnimationClip clip = AnimationLoader.GetAnimation(AnimationLoader.GetGuideWaitAni());
            OwnerAni.AddClip(clip, Stand);
            OwnerAni[Stand].wrapMode = WrapMode.Loop;
            OwnerAni[Stand].layer = 1;
            OwnerAni[Stand].weight = 1;
            OwnerAni.CrossFade(Stand);

            string wellName = AnimationLoader.GetGuideGoodAni();
            AnimationClip wellClip = AnimationLoader.GetAnimation(wellName);
            // The good and social states are named after their asset paths and are not tracked, so
            // RemoveNoviceTeachAni leaves them in place.
            OwnerAni.AddClip(wellClip, wellName);
            OwnerAni[wellName].wrapMode = WrapMode.Once;
            OwnerAni[wellName].layer = 1;
            OwnerAni[wellName].weight = 1;

            string socialName = AnimationLoader.GetGuideSocialAni();
            AnimationClip socialClip = AnimationLoader.GetAnimation(socialName);
            OwnerAni.AddClip(socialClip, socialName);
            OwnerAni[socialName].wrapMode = WrapMode.Once;
            OwnerAni[socialName].layer = 1;
            OwnerAni[socialName].weight = 1;
        }
        else
        {
            // Student branch: both round win clips are registered under their asset paths and
            // listed for RemoveNoviceTeachAni.
            string round1WinName = AnimationLoader.GetDanceWinAni_Round1(m_OwnerPlayer.PlayerAttr.AttrData.IsBoy());
            AnimationClip round1Clip = AnimationLoader.GetAnimation(round1WinName);
            OwnerAni.AddClip(round1Clip, round1WinName);
            OwnerAni[round1WinName].wrapMode = WrapMode.Once;
            OwnerAni[round1WinName].layer = 1;
            OwnerAni[round1WinName].weight = 1;
            m_NoviceTeachAnis.Add(round1WinName);

            string round2WinName = AnimationLoader.GetDanceWinAni_Round2(m_OwnerPlayer.PlayerAttr.AttrData.IsBoy());
            AnimationClip round2Clip = AnimationLoader.GetAnimation(round2WinName);
            OwnerAni.AddClip(round2Clip, round2WinName);
            OwnerAni[round2WinName].wrapMode = WrapMode.Once;
            OwnerAni[round2WinName].layer = 1;
            OwnerAni[round2WinName].weight = 1;
            m_NoviceTeachAnis.Add(round2WinName);
        }
    }

    /// <summary>
    /// Each clip is added once, under its fixed state name.
    /// </summary>
    public void PrepareWaitRoomAni()
    {
        // The three states are tracked in m_AllAni, so RemoveAllAnimation drops them and a later
        // call here adds them again.
        bool isMan = m_OwnerPlayer.PlayerAttr.AttrData.Sex == Protocols.ESex.Male;
        string sitDownAniName = AnimationLoader.GetSitDownAni(isMan);
        string sitWaitAniName = AnimationLoader.GetSitWaitAni(isMan);
        string standUpAniName = AnimationLoader.GetStandUpAni(isMan);
        if (OwnerAni.GetClip(SitDown) == null)
        {
            AnimationClip sitDownClip = AnimationLoader.GetAnimation(sitDownAniName);
            OwnerAni.AddClip(sitDownClip, SitDown);
            OwnerAni[SitDown].wrapMode = WrapMode.Once;
            OwnerAni[SitDown].layer = 1;
            OwnerAni[SitDown].weight = 1;
            m_AllAni.Add(SitDown);
        }
        if (OwnerAni.GetClip(SitWait) == null)
        {
            AnimationClip sitWaitClip = AnimationLoader.GetAnimation(sitWaitAniName);
            OwnerAni.AddClip(sitWaitClip, SitWait);
            OwnerAni[SitWait].wrapMode = WrapMode.Loop;
            OwnerAni[SitWait].layer = 1;
            OwnerAni[SitWait].weight = 1;
            m_AllAni.Add(SitWait);
        }
        if (OwnerAni.GetClip(StandUp) == null)
        {
            AnimationClip standUpClip = AnimationLoader.GetAnimation(standUpAniName);
            OwnerAni.AddClip(standUpClip, StandUp);
            OwnerAni[StandUp].wrapMode = WrapMode.Once;
            OwnerAni[StandUp].layer = 1;
            OwnerAni[StandUp].weight = 1;
            m_AllAni.Add(StandUp);
        }
    }

    public void PlayerSitDown()
    {
        // A zero fade on the queued loop starts the sit-wait state as soon as the sit-down clip
        // ends.
        OwnerAni.CrossFade(SitDown);
        OwnerAni.CrossFadeQueued(SitWait, 0);
    }

    public void PlayerStandUp()
    {
        // The stand-up clip plays only from the seated loop; if the player is still in the middle
        // of sitting down, it fades straight to Stand.
        if (OwnerAni.IsPlaying(SitWait))
        {
            OwnerAni.CrossFade(StandUp);
            OwnerAni.CrossFadeQueued(Stand, 0);
        }
        else
        {
            OwnerAni.CrossFade(Stand);
        }
    }

    public void PlayQiuHun()
    {
        OwnerAni.CrossFade("qiuhun");
        OwnerAni.CrossFadeQueued("qiuhunwait", 0);
    }

    public void PlayInStand1()
    {
        OwnerAni.CrossFade("InStand01");
        OwnerAni.CrossFadeQueued("Stand01", 0);
    }

    public void PlayInStand2()
    {
        OwnerAni.CrossFade("InStand02");
        OwnerAni.CrossFadeQueued("Stand02", 0);
    }

    public IEnumerator PlayStandAction()
    {
        // Each step of the loader's enumerator takes one frame here, and whatever it yields is
        // dropped rather than handed to Unity.
        IEnumerator itor = AnimationLoader.LoadStandActionAni(m_OwnerPlayer.PlayerAttr.AttrData.Sex == Protocols.ESex.Male);
        while (itor.MoveNext())
        {
            yield return null;
        }
        // The state is added after loading and then checked, since the clip may still be missing.
        AddStandAction();
        if (OwnerAni["StandAction"] == null)
        {
            GlobalFunc.LogError("there is no Animation name :StandAction");
            yield break;
        }
        OwnerAni.CrossFade("StandAction");
        // The one-shot action is followed by a zero-fade return to Stand.
        OwnerAni.CrossFadeQueued(Stand, 0);
    }

    public void PlayStand1()
    {
        OwnerAni.CrossFade("Stand01");
    }

    public void PlayStand2()
    {
        OwnerAni.CrossFade("Stand02");
    }

    public void PlayIdlePose()
    {
        OwnerAni.CrossFade("IdlePose");
    }

    /// <summary>
    /// Plays any registered state once and then returns to Stand; m_CurMoveType is not touched.
    /// </summary>
    public void ChangePlayerAnimation(string ani)
    {
        OwnerAni.CrossFade(ani);
        OwnerAni.CrossFadeQueued(Stand, 0);
    }

    public IEnumerator PlayExhibitionAnimation(int id)
    {
        IEnumerator itor = AnimationLoader.LoadExhibitionAni(id, m_OwnerPlayer.PlayerAttr.AttrData.Sex == Protocols.ESex.Male);
        while (itor.MoveNext())
        {
            yield return null;
        }
        AddExhibitonAnimation(m_OwnerPlayer.PlayerAttr.AttrData.Sex == Protocols.ESex.Male, id);
        // This check comes after the add, which already ignores out-of-range ids, so for those ids
        // the log is the only effect.
        if (id < 1 || id > 4)
        {
            GlobalFunc.LogError("there is no ExhibitionAnimation:" + id);
            yield break;
        }
        string animationName = "ExhibitonAnimation" + id;
        if (OwnerAni[animationName] == null)
        {
            GlobalFunc.LogError("there is no Animation name :" + animationName);
            yield break;
        }
        // Stopping first makes Play restart the clip from its beginning instead of continuing a
        // running one.
        if (IsPlaying(animationName))
        {
            Stop(animationName);
        }
        // Uses Play rather than a cross-fade and queues no return to Stand; the try-on variant
        // below does both.
        OwnerAni.Play(animationName);
    }

    public IEnumerator PlayTryOnAnimation(int id)
    {
        IEnumerator itor = AnimationLoader.LoadMoMoMallAni(id, m_OwnerPlayer.PlayerAttr.AttrData.Sex == Protocols.ESex.Male);
        while (itor.MoveNext())
        {
            yield return null;
        }
        AddTryOnAnimation(m_OwnerPlayer.PlayerAttr.AttrData.Sex == Protocols.ESex.Male, id);
        if (id < 1 || id > 4)
        {
            GlobalFunc.LogError("there is no tryOnAnimation:" + id);
            yield break;
        }
        string animationName = "TryOnAnimation" + id;
        if (OwnerAni[animationName] == null)
        {
            GlobalFunc.LogError("there is no Animation name :" + animationName);
            yield break;
        }
        if (IsPlaying(animationName))
        {
            Stop(animationName);
        }
        OwnerAni.CrossFade(animationName);
        OwnerAni.CrossFadeQueued(Stand, 0);
    }

    public void PlayerJustStand()
    {
        // StopAll fades out every state over 0.1 s, not just those on Stand's layer, before the
        // tracked states are removed.
        OwnerAni.CrossFade(Stand, 0.1f, PlayMode.StopAll);
        // Removing an entry shifts the list left, so --i revisits the same index, and names whose
        // clip is already gone stay listed. For example, with ["Walk","SitDown"] both present,
        // Walk is removed at i=0, the loop steps back, and SitDown is then removed at i=0.
        for (int i = 0; i < m_AllAni.Count; ++i)
        {
            string aniName = m_AllAni[i];
            AnimationClip clip = OwnerAni.GetClip(aniName);
            if (clip != null)
            {
                OwnerAni.RemoveClip(clip);
                m_AllAni.Remove(aniName);
                --i;
            }
        }
    }

    public void PlayDanceAni(bool isSingle, bool isBoy)
    {
        // Acts only while the Start parameter is false, so repeated calls during a dance do not
        // reset its flags or speed.
        if (!OwnerAnimator.GetBool("Start"))
        {
            m_isMissing = false;
            m_IsBoyAni = isBoy;
            m_SingleAni = isSingle;
            OwnerAnimator.SetBool("Single", isSingle);
            OwnerAnimator.SetBool("Boy", isBoy);
            OwnerAnimator.SetBool("Start", true);
            // For example, a current BPM of 90 gives a speed of 90/120 = 0.75; if no BPM was ever
            // set, the static is still 0 and the speed is 0.
            OwnerAnimator.speed = s_CurAniBpm / s_AniBpm;
            m_InShowTime = false;
        }
    }
    /// <summary>
    /// Static and shared: a new value affects the speed of any player whose PlayDanceAni runs
    /// afterwards, not dances already started.
    /// </summary>
    static public void SetAniBPM(float bpm)
    {
        s_CurAniBpm = bpm;
    }

    public void RemoveAllAnimation()
    {
        // Uses the default cross-fade length and mode, so only states on Stand's layer fade out,
        // unlike PlayerJustStand.
        OwnerAni.CrossFade(Stand);
        for (int i = 0; i < m_AllAni.Count; ++i)
        {
            string aniName = m_AllAni[i];
            AnimationClip clip = OwnerAni.GetClip(aniName);
            if (clip != null)
            {
                OwnerAni.RemoveClip(clip);
                m_AllAni.Remove(aniName);
                --i;
            }
        }
    }

    public void RemoveNoviceTeachAni()
    {
        OwnerAni.CrossFade(Stand);
        for (int i = 0; i < m_NoviceTeachAnis.Count; ++i)
        {
            string aniName = m_NoviceTeachAnis[i];
            AnimationClip clip = OwnerAni.GetClip(aniName);
            if (clip != null)
            {
                OwnerAni.RemoveClip(clip);
                m_NoviceTeachAnis.Remove(aniName);
                --i;
            }
        }
        // The controller loader is static, so this also releases the dance controller shared by
        // all players.
        if (m_ControllerLoader != null)
        {
            m_ControllerLoader.ReleaseController();
            m_ControllerLoader = null;
        }
    }

    static public void ParseDanceRoomAniData(GamePlayer player)
    {
        // Resets the speed to 1, and PlayDanceAni later sets the BPM-based speed.
        // PrepareDanceRoomAni must have finished first, or the controller assigned here is null.
        player.RoleAni.OwnerAnimator.speed = 1.0f;
        player.RoleAni.OwnerAnimator.runtimeAnimatorController = null;//设置到null之后马上设置为controller才会执行Controller中的动作
        player.RoleAni.OwnerAnimator.runtimeAnimatorController = m_AnimatorController;//发现必须每次显示舞蹈重置该状态，否则同一个舞蹈后面的人播放不出来
    }

    static private ControllerLoader m_ControllerLoader = null;

    static public IEnumerator PrepareDanceRoomAni(string musicName, float bpm = 120)
    {
        // The default of 120 matches s_AniBpm, which gives speed 1 in PlayDanceAni.
        s_CurAniBpm = bpm;
        // Loads only when no loader is held, so a later call with a different musicName reuses the
        // first controller until ReleaseDanceRoomAni clears it.
        if (m_ControllerLoader == null)
        {
            m_ControllerLoader = ControllerLoader.LoadController(musicName);
        }
        while (!m_ControllerLoader.AssetReady)
        {
            yield return null;
        }
        // Read once the asset is ready; ParseDanceRoomAniData hands this controller to each
        // player.
        m_AnimatorController = m_ControllerLoader.GetController();
    }

    static private Queue<AnimationLoader> s_DanceAniLoader = new Queue<AnimationLoader>();

    static public IEnumerator LoadTeamDanceExtraAni()
    {
        List<string> teamAnis = new List<string>();
        teamAnis.Add(AnimationLoader.GetWinAni(true));
        teamAnis.Add(AnimationLoader.GetWinAni(false));
        teamAnis.Add(AnimationLoader.GetWin2Ani(true));
        teamAnis.Add(AnimationLoader.GetWin2Ani(false));
        teamAnis.Add(AnimationLoader.GetLoserAni(true));
        teamAnis.Add(AnimationLoader.GetLoserAni(false));
        teamAnis.Add(AnimationLoader.GetLoser2Ani(true));
        teamAnis.Add(AnimationLoader.GetLoser2Ani(false));
        AnimationLoader aniLoader = null;
        for (int i = 0; i < teamAnis.Count; ++i)
        {
            // The eight clips load one after another. Each loader is queued before the wait, so
            // ReleaseDanceRoomAni can free even one still loading if the coroutine stops early.
            aniLoader = AnimationLoader.LoadAnimation(teamAnis[i]);
            s_DanceAniLoader.Enqueue(aniLoader);
            while (!aniLoader.AssetReady)
            {
                yield return null;
            }
        }
    }

    static public void ReleaseDanceRoomAni()
    {
        // Drains every queued loader, including those from repeated LoadTeamDanceExtraAni calls.
        while (s_DanceAniLoader.Count > 0)
        {
            AnimationLoader aniLoader = s_DanceAniLoader.Dequeue();
            aniLoader.ReleaseAnimation();
        }
        if (m_ControllerLoader != null)
        {
            m_ControllerLoader.ReleaseController();
            m_ControllerLoader = null;
        }
    }

    /// <summary>
    /// Starts showtime by fading layers 0 and 1 out and layer 2 in, then polls for the end. The
    /// love variant sets the pair parameters. The solo variant is skipped entirely while the player
    /// is missing, and the player keeps following hits and misses.
    /// </summary>
    public void PlayShowTimeAni(bool isLoveShowTime, bool isSuccess = false, int index = 1, bool isBoy = false)
    {
        // Set first so that UpdateDanceAni stops adjusting layers; the solo case with a missing
        // player resets it before returning.
        m_InShowTime = true;
        if (isLoveShowTime)
        {
            if (isSuccess)
            {
                // SuccessNum is written only on success, so a failed love showtime keeps the last
                // value.
                OwnerAnimator.SetInteger("SuccessNum", 1);
            }
            OwnerAnimator.SetBool("Single", false);
            OwnerAnimator.SetBool("Success", isSuccess);
            OwnerAnimator.SetBool("Boy", isBoy);
        }
        else
        {
            if (m_isMissing)
            {
                m_InShowTime = false;
                return;
            }
            else
            {
                OwnerAnimator.SetBool("Single", true);
            }
        }
        float dance = OwnerAnimator.GetLayerWeight(0);
        float miss = OwnerAnimator.GetLayerWeight(1);
        float showTime = OwnerAnimator.GetLayerWeight(2);
        // Each fade is its own coroutine, and all three run in parallel over 0.3 s.
        StartCoroutine(FadeTo(1, miss, 0.0f, 0.3f));
        StartCoroutine(FadeTo(0, dance, 0.0f, 0.3f));
        StartCoroutine(FadeTo(2, showTime, 1.0f, 0.3f));
        OwnerAnimator.SetTrigger("ShowTime");
        // Polls after a 1 s delay and then every 0.1 s until UpdateCheckEnd sees the end tag.
        InvokeRepeating("UpdateCheckEnd", 1.0f, 0.1f);
    }

    private void UpdateCheckEnd()
    {
        // Ends showtime once the current state on layer 2 carries the End tag.
        if (OwnerAnimator.GetCurrentAnimatorStateInfo(2).IsTag("End"))
        {
            StopShowTimeAni();
        }
    }

    public void StopShowTimeAni()
    {
        // Cancels the poll, so both direct calls and calls from UpdateCheckEnd stop any further
        // checks.
        CancelInvoke("UpdateCheckEnd");
        m_InShowTime = false;
        float dance = OwnerAnimator.GetLayerWeight(0);
        float miss = OwnerAnimator.GetLayerWeight(1);
        float showTime = OwnerAnimator.GetLayerWeight(2);
        // A player who was missing before showtime returns to the miss layer; otherwise the dance
        // layer comes back.
        if (m_isMissing)
        {
            StartCoroutine(FadeTo(0, dance, 0.0f, 0.3f));
            StartCoroutine(FadeTo(1, miss, 1.0f, 0.3f));
            StartCoroutine(FadeTo(2, showTime, 0.0f, 0.3f));
        }
        else
        {
            StartCoroutine(FadeTo(0, dance, 1.0f, 0.3f));
            StartCoroutine(FadeTo(1, miss, 0.0f, 0.3f));
            StartCoroutine(FadeTo(2, showTime, 0.0f, 0.3f));
        }
        // Restores the flags from PlayDanceAni, undoing what the love showtime set.
        OwnerAnimator.SetBool("Boy", m_IsBoyAni);
        OwnerAnimator.SetBool("Single", m_SingleAni);
    }

    public void UpdateDanceAni(bool isMiss)
    {
        float dance = OwnerAnimator.GetLayerWeight(0);
        float miss = OwnerAnimator.GetLayerWeight(1);
        float showTime = OwnerAnimator.GetLayerWeight(2);

        // The weights are read first, but nothing changes while showtime runs.
        if (m_InShowTime)
        {
            return;
        }
        // Outside showtime, any leftover layer-2 weight is faded out on every call.
        if (showTime > 0)
        {
            StartCoroutine(FadeTo(2, showTime, 0.0f, 0.3f));
        }
        // Recovering from a miss: the dance layer fades in and the miss layer fades out, each only
        // if it is not already there.
        if (m_isMissing == true && isMiss == false)
        {
            m_isMissing = isMiss;
            if (dance < 1.0f)
            {
                StartCoroutine(FadeTo(0, dance, 1.0f, 0.3f));
            }
            if (miss > 0)
            {
                StartCoroutine(FadeTo(1, miss, 0.0f, 0.3f));
            }
        }
        else if (m_isMissing == false && isMiss != false)
        {
            // Going from hit to miss: dance fades out, miss fades in, and the Miss trigger fires.
            m_isMissing = isMiss;
            if (dance > 0)
            {
                StartCoroutine(FadeTo(0, dance, 0.0f, 0.3f));
            }
            if (miss < 1.0f)
            {
                StartCoroutine(FadeTo(1, miss, 1.0f, 0.3f));
            }
            OwnerAnimator.SetTrigger("Miss");
        }
        else if (m_isMissing == true)
        {
            // Missing again while already missing repeats the fades and fires Miss on every such
            // call; a hit followed by a hit changes nothing here.
            if (isMiss)
            {
                m_isMissing = isMiss;
                if (dance > 0.0f)
                {
                    StartCoroutine(FadeTo(0, dance, 0.0f, 0.3f));
                }
                if (miss < 1.0f)
                {
                    StartCoroutine(FadeTo(1, miss, 1.0f, 0.3f));
                }
                OwnerAnimator.SetTrigger("Miss");
            }
        }
    }

    private IEnumerator FadeTo(int layer, float from, float to, float during)
    {
        // Timing uses Time.time, so fades follow scaled game time and stall while the time scale
        // is 0.
        float fBegin = Time.time;
        float fEnd = fBegin + during;
        float fNow = fBegin;
        // With a duration of 0 the loop is skipped and the weight jumps to the target, so the
        // division below never sees zero.
        while (fNow < fEnd)
        {
            // Falling fades scale from toward zero, and rising fades scale from zero up to to. For
            // example, from 0.8 to 0 at 0.15 s of 0.3 s gives 0.4, and any rise to 1 gives 0.5 at
            // that point.
            float fRate = (fNow - fBegin) / (fEnd - fBegin);
            float fValue = 0.0f;
            if (from > to)
            {
                fValue = from * (1.0f - fRate);
            }
            else
            {
                fValue = to * fRate;
            }
            // A controller with fewer layers gets no weight change here, and both players' ids are
            // logged on each frame.
            if (layer < OwnerAnimator.layerCount)
            {
                OwnerAnimator.SetLayerWeight(layer, fValue);
            }
            else
            {
                GlobalFunc.LogError("animator is not include this layer " + layer);
                GlobalFunc.LogError("cur player id = " + m_OwnerPlayer.PlayerAttr.AttrData.RoleId);
                GlobalFunc.LogError("my id = " + GamePlayer.MainPlayer.PlayerAttr.AttrData.RoleId);
            }
            fNow = Time.time;
            yield return null;
        }
        // The final step snaps to the exact target, since the rate on the last loop frame stays
        // below 1.
        if (layer < OwnerAnimator.layerCount)
        {
            OwnerAnimator.SetLayerWeight(layer, to);
        }
        else
        {
            GlobalFunc.LogError("animator is not include this layer " + layer);
        }
    }
}
