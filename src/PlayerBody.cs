/*
 * Builds and swaps a player's visible body on one cloned skeleton: per-slot item data becomes
 * figure descriptions, which are compared with the loaded figures and turned into loads, releases
 * and bone bindings. Public coroutines take a busy flag, record either normal or shapeshift
 * descriptions, then run ProcessBody. ProcessBody collects the changes and waits for new figures
 * to load. It falls back to the fitting data when resources are missing, releases replaced
 * figures, installs new ones and refreshes item effects. Effects sit in a name-keyed dictionary
 * with their own busy flag, and layer and light settings are stored so figures created later pick
 * them up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerBody : MonoBehaviour
{
    /// <summary>
    /// Busy flag for body work, so only one body coroutine runs its critical section at a time;
    /// others poll it once per frame.
    /// </summary>
    private bool m_bInProcBody = false;
    /// <summary>
    /// Separate busy flag for effect installation; ProcessBody also passes through it, so a body
    /// rebuild can wait on a pending effect install.
    /// </summary>
    private bool m_bInProcEffect = false;
    /// <summary>
    /// Chooses which description array CollectChange reads: the shapeshift one while set, the
    /// normal one otherwise.
    /// </summary>
    private bool m_bInShapeshift = false; // 在变身中

    private GamePlayer m_OwnerPlayer = null;
    /// <summary>
    /// Remembered so figures and effects created later are built with the current light setting.
    /// </summary>
    private bool m_bUseLightProb = true;
    
    /// <summary>
    /// Remembered so figures created later in InstallBody get the current layer, not only those
    /// already ready when it changed.
    /// </summary>
    private EGameLayer m_eBodyLayer = EGameLayer.Player_SceneBody;
    public EGameLayer BodyLayer { get { return m_eBodyLayer; } }
    public bool UseLightProb { get { return m_bUseLightProb; } }

    private Transform m_BodyNode = null; // 骨架用来做缓存的节点
    public Transform BodyNode { get { return m_BodyNode; } }
    private Transform m_BipNode = null; // 骨架上的Bip01节点
    public Transform BipNode { get { return m_BipNode; } }
    
    /// <summary>
    /// Wanted figure per item slot in normal form, indexed by EItemType; a null entry means the
    /// slot should be empty.
    /// </summary>
    private FigureInfo[] m_szNormalInfo = new FigureInfo[(int)StaticData.EItemType.Max];
    /// <summary>
    /// Wanted figure per slot while shapeshifted; it is cleared on entry and exit, so only the
    /// parts given on entry are shown.
    /// </summary>
    private FigureInfo[] m_szShapeInfo = new FigureInfo[(int)StaticData.EItemType.Max];

    /// <summary>
    /// Figure currently assigned to each slot. A new figure is stored here before it has finished
    /// loading, so readers check BodyReady.
    /// </summary>
    private BodyFigure[] m_szBodyFigure = new BodyFigure[(int)StaticData.EItemType.Max];
    /// <summary>
    /// Figures taken out of their slots and waiting to be released. They are released only after
    /// the replacements are ready, so the old look stays visible meanwhile.
    /// </summary>
    private List<BodyFigure> m_szUnInstallFigureList = new List<BodyFigure>();

    /// <summary>
    /// Set by PrepareBody when a loaded figure lacks its resource and is not the default cloth; it
    /// triggers the fallback in ProcessBody.
    /// </summary>
    private bool    m_bNotExistRes = false;
    private List<StaticData.ItemStaticData> m_NotExistResList = new List<StaticData.ItemStaticData>();
    /// <summary>
    /// Name of the halo effect now installed, taken from the first entry of the halo item's effect
    /// list.
    /// </summary>
    private string  m_HalosEffectName = null;

    /// <summary>
    /// Installed effects keyed by effect resource name. A name already present is never loaded
    /// twice.
    /// </summary>
    private Dictionary<string, EffectFigure> m_EffectFigures = new Dictionary<string, EffectFigure>();

    /// <summary>
    /// Applied only in Awake, so a change takes effect only for bodies created afterwards.
    /// </summary>
    public static float s_BoyScale = 1.086f;

    void Awake()
    {
        // Relies on a GamePlayer on the same GameObject; its attributes are read on the next lines
        // and its fitting data later.
        m_OwnerPlayer = gameObject.GetComponent<GamePlayer>();
        m_BodyNode = BoneLoader.CloneBone().transform;
        m_BodyNode.SetParent(this.transform);
        m_BodyNode.localPosition = Vector3.zero;
        m_BodyNode.localRotation = Quaternion.Euler(Vector3.zero);
        // Boy bodies get a uniform 1.086 scale on the skeleton root, which every part bound under
        // it inherits.
        m_BodyNode.localScale = m_OwnerPlayer.PlayerAttr.AttrData.IsBoy() ? s_BoyScale * Vector3.one : Vector3.one;
        m_BipNode = m_BodyNode.Find("Bip01");
    }

    void OnDestroy()
    {
        for (StaticData.EItemType eBodyType = StaticData.EItemType.None; eBodyType < StaticData.EItemType.Max; ++eBodyType)
        {
            // Clearing the slot before releasing keeps a surface uninstall later in this loop from
            // reverting a cloth figure that is already released.
            BodyFigure bodyLoader = m_szBodyFigure[(int)eBodyType];
            m_szBodyFigure[(int)eBodyType] = null;
            UninstallBody(bodyLoader);
        }
        // Figures still pending release, from an interrupted rebuild for example, are released
        // too.
        while (m_szUnInstallFigureList.Count > 0)
        {
            BodyFigure bodyLoader = m_szUnInstallFigureList[0];
            m_szUnInstallFigureList.RemoveAt(0);
            UninstallBody(bodyLoader);
        }
        foreach (var curEffect in m_EffectFigures)
        {
            if (null != curEffect.Value)
            {
                curEffect.Value.ReleaseFigure();
            }
        }
    }

    #region 改变和安装
    /// <summary>
    /// Only records the normal descriptions and does not change what is shown; RebuildBody (or
    /// leaving shapeshift) applies them.
    /// </summary>
    public IEnumerator ChangeNormalInfo(Dictionary<StaticData.EItemType, StaticData.ItemStaticData> dicFittingInfo)
    {
        // Waits one frame at a time until no other body operation holds the flag.
        while (!BeginProcBody())
        {
            yield return null;
        }
        // A null item in the dictionary yields a null description, which marks that slot for
        // removal on the next rebuild.
        foreach (var curFittingInfo in dicFittingInfo)
        {
            FigureInfo figureInfo = CreateFigureInfo(curFittingInfo.Value);
            ChangeNormalFigure(curFittingInfo.Key, figureInfo);
        }
        EndProcBody();
    }

    public IEnumerator ChangeNormalInfo(StaticData.EItemType eBodyType, StaticData.ItemStaticData itemInfo)
    {
        while (!BeginProcBody())
        {
            yield return null;
        }
        FigureInfo figureInfo = CreateFigureInfo(itemInfo);
        ChangeNormalFigure(eBodyType, figureInfo);
        EndProcBody();
    }

    /// <summary>
    /// Every slot missing from the dictionary is empty while shapeshifted, because the shape array
    /// is cleared before being filled.
    /// </summary>
    public IEnumerator EnterShapeshift(Dictionary<StaticData.EItemType, StaticData.ItemStaticData> dicFittingInfo)
    {
        while (!BeginProcBody())
        {
            yield return null;
        }
        // 正式进入变身
        m_bInShapeshift = true;
        ClearShapeInfo();
        foreach (var curFittingInfo in dicFittingInfo)
        {
            FigureInfo figureInfo = CreateFigureInfo(curFittingInfo.Value);
            ChangeShapeInfo(curFittingInfo.Key, figureInfo);
        }
        // Running the inner coroutine by hand turns each of its steps into a one-frame wait and
        // keeps the body flag held until it finishes.
        IEnumerator itor = ProcessBody();
        while (itor.MoveNext())
        {
            yield return null;
        }
        EndProcBody();
    }

    public IEnumerator ExitShapeshift()
    {
        while (!BeginProcBody())
        {
            yield return null;
        }
        // 正式离开变身
        m_bInShapeshift = false;
        // With the shape array cleared and the flag off, ProcessBody compares the normal
        // descriptions with the loaded figures and restores the normal look.
        ClearShapeInfo();
        IEnumerator itor = ProcessBody();
        while (itor.MoveNext())
        {
            yield return null;
        }
        EndProcBody();
    }

    /// <summary>
    /// Applies whatever descriptions are current, such as those set by ChangeNormalInfo.
    /// </summary>
    public IEnumerator RebuildBody()
    {
        while (!BeginProcBody())
        {
            yield return null;
        }
        IEnumerator itor = ProcessBody();
        while (itor.MoveNext())
        {
            yield return null;
        }
        EndProcBody();
    }

    public IEnumerator InstallEffect(List<string> strEffectList)
    {
        while (!BeginProcEffect())
        {
            yield return null;
        }

        List<EffectFigure> effectFigureList = new List<EffectFigure>();
        for (int i = 0; i < strEffectList.Count; ++i )
        {
            // Names already installed are skipped, and adding each new name right away also drops
            // duplicates within the same list; only the new figures are waited on below.
            if (!m_EffectFigures.ContainsKey(strEffectList[i]))
            {
                EffectFigure effectFigure = new EffectFigure(strEffectList[i], strEffectList[i]);
                m_EffectFigures.Add(effectFigure.EffectRes, effectFigure);
                effectFigureList.Add(effectFigure);
            }
        }

        for (int j = 0; j < effectFigureList.Count; ++j )
        {
            EffectFigure effectFigure = effectFigureList[j];
            // Effects are created one at a time in list order, each waiting until its resource is
            // ready.
            while (!effectFigure.EffectReady)
            {
                yield return null;
            }
            // Uses the light setting current when the effect becomes ready.
            effectFigure.CreateFigure(m_bUseLightProb);
            List<GameObject> effectPartNodes = effectFigure.EffectNodes;
            for (int i = 0; i < effectPartNodes.Count; ++i)
            {
                GameObject curEffectPart = effectPartNodes[i];
                string strBoneName = effectFigure.GetAssignBoneName(curEffectPart);
                Vector3 assignPosition = effectFigure.GetAssignBonePosition(curEffectPart);
                Vector3 assignRotation = effectFigure.GetAssignBoneRotation(curEffectPart);
                // Each effect part goes to the bone the effect data names, or to the player's
                // rotation pivot when that name resolves to the skeleton root.
                AssignExternEffectLocation(curEffectPart, strBoneName, assignPosition, assignRotation);
            }
        }
        
        EndProcEffect();
    }

    /// <summary>
    /// Removes the entry before releasing it, so a later install of the same name creates it
    /// afresh. Unknown names are ignored.
    /// </summary>
    public void UninstallEffect(string strEffectID)
    {
        if (m_EffectFigures.ContainsKey(strEffectID))
        {
            EffectFigure effectFigure = m_EffectFigures[strEffectID];
            m_EffectFigures.Remove(strEffectID);
            if (null != effectFigure)
            {
                effectFigure.ReleaseFigure();
            }
        }
    }
    #endregion

    #region 场景显示相关功能

    /// <summary>
    /// Shows or hides the weapon trail objects of one installed effect; parts without a
    /// MeleeWeaponTrail are left alone.
    /// </summary>
    public void VisableEffectTail(string strEffectID, bool isVisable)
    {
        if (m_EffectFigures.ContainsKey(strEffectID))
        {
            EffectFigure effectFigure = m_EffectFigures[strEffectID];
            if (null != effectFigure)
            {
                List<GameObject> effectPartNodes = effectFigure.EffectNodes;
                if (null != effectPartNodes)
                {
                    for (int i = 0; i < effectPartNodes.Count; ++i)
                    {
                        GameObject curEffectPart = effectPartNodes[i];
                        MeleeWeaponTrail weaponTrail = curEffectPart.GetComponent<MeleeWeaponTrail>();
                        if (weaponTrail != null)
                        {
                            weaponTrail._trailObject.SetActive(isVisable);
                        }
                    }
                }
            }
        }
    }

    public void ChangeBodyLayer(EGameLayer eBodyLayer)
    {
        // Setting the same layer again does nothing, even for figures that were not ready at the
        // last change.
        if (m_eBodyLayer != eBodyLayer)
        {
            m_eBodyLayer = eBodyLayer;
            for (StaticData.EItemType eBodyType = StaticData.EItemType.None; eBodyType < StaticData.EItemType.Max; ++eBodyType)
            {
                BodyFigure bodyLoader = m_szBodyFigure[(int)eBodyType];
                // Figures still loading are skipped; they pick up the stored layer when
                // InstallBody creates them.
                if (null != bodyLoader && true == bodyLoader.BodyReady)
                {
                    bodyLoader.ChangeLayer(m_eBodyLayer);
                }
            }
        }
    }

    public void ChangeEffectLayer(EGameLayer eEffectLayer)
    {
        // Applied to every stored effect, including ones still loading; the effect layer is not
        // stored here.
        foreach (EffectFigure effectFigure in m_EffectFigures.Values)
        {
            effectFigure.ChangeEffectLayer(eEffectLayer);
        }
    }

    public void ChangeBodyLight(bool bUseLightProb)
    {
        if (m_bUseLightProb != bUseLightProb)
        {
            m_bUseLightProb = bUseLightProb;
            for (StaticData.EItemType eBodyType = StaticData.EItemType.None; eBodyType < StaticData.EItemType.Max; ++eBodyType)
            {
                BodyFigure bodyLoader = m_szBodyFigure[(int)eBodyType];
                // Figures still loading are skipped and get the stored setting at creation;
                // effects are treated the same way below.
                if (null != bodyLoader && true == bodyLoader.BodyReady)
                {
                    bodyLoader.ChangeLight(m_bUseLightProb);
                }
            }
            foreach (EffectFigure effectFigure in m_EffectFigures.Values)
            {
                if (effectFigure.EffectReady)
                {
                    effectFigure.ChangeLight(m_bUseLightProb);
                }
            }
        }
    }
    #endregion

    #region 骨架重建
    /// <summary>
    /// Restarts idle animations on accessory slots only; jewelry, though installed the same way, is
    /// not touched.
    /// </summary>
    public void ReplayAllAccessoryAnis()
    {
        for (StaticData.EItemType eBodyType = StaticData.EItemType.None; eBodyType < StaticData.EItemType.Max; ++eBodyType)
        {
            BodyFigure bodyLoader = m_szBodyFigure[(int)eBodyType];
            if (null != bodyLoader && GlobalFunc.IsAccessoryPart(bodyLoader.BodyType))
            {
                ReplayAccessoryAni((Body_Accessory)bodyLoader);
            }
        }
    }
    #endregion

    #region 私有函数
    /// <summary>
    /// A null item gives a null description, which CollectChange reads as empty the slot. The idle
    /// animation comes from accessory animation data looked up by the same item id.
    /// </summary>
    private FigureInfo CreateFigureInfo(StaticData.ItemStaticData itemInfo)
    {
        FigureInfo figureInfo = null;
        if (null != itemInfo)
        {
            figureInfo = new FigureInfo();
            figureInfo.m_nFigureID = itemInfo.Id;
            figureInfo.m_strFigureRes = itemInfo.ModuleName;
            StaticData.AccessoryAnimaStaticData accAnimaInfo = GlobalFunc.GetStaticDataById<StaticData.AccessoryAnimaStaticData>(itemInfo.Id);
            if (null != accAnimaInfo)
            {
                figureInfo.m_strIdleAni = accAnimaInfo.Animation1;
            }
        }
        return figureInfo;
    }

    /// <summary>
    /// Test-and-set on the flag. Coroutines run on the main thread, so no other caller can act
    /// between the check and the set.
    /// </summary>
    private bool BeginProcBody()
    {
        if (m_bInProcBody)
        {
            return false;
        }
        m_bInProcBody = true;
        return true;
    }
    private void EndProcBody()
    {
        m_bInProcBody = false;
    }

    private bool BeginProcEffect()
    {
        if (m_bInProcEffect)
        {
            return false;
        }
        m_bInProcEffect = true;
        return true;
    }
    private void EndProcEffect()
    {
        m_bInProcEffect = false;
    }

    private void ChangeNormalFigure(StaticData.EItemType eBodyType, FigureInfo figureInfo)
    {
        // None and Max are not real slots, so writes to them, or to any value outside that range,
        // are ignored.
        if (eBodyType > StaticData.EItemType.None && eBodyType < StaticData.EItemType.Max)
        {
            m_szNormalInfo[(int)eBodyType] = figureInfo;
        }
    }
    private void ChangeShapeInfo(StaticData.EItemType eBodyType, FigureInfo figureInfo)
    {
        if (eBodyType > StaticData.EItemType.None && eBodyType < StaticData.EItemType.Max)
        {
            m_szShapeInfo[(int)eBodyType] = figureInfo;
        }
    }
    /// <summary>
    /// Empties every shapeshift slot, so only descriptions set after this call are used.
    /// </summary>
    private void ClearShapeInfo()
    {
        for (int i = 0; i < m_szShapeInfo.Length; ++i)
        {
            m_szShapeInfo[i] = null;
        }
    }
    private void CollectChange(List<BodyFigure> installFigures, List<StaticData.EItemType> sameParts)
    {
        for (StaticData.EItemType eBodyType = StaticData.EItemType.None; eBodyType < StaticData.EItemType.Max; ++eBodyType)
        {
            // Example: while shapeshifted with only a weapon given, every other slot reads null
            // here and its figure is queued for release.
            FigureInfo newFigureInfo = !m_bInShapeshift ? m_szNormalInfo[(int)eBodyType] : m_szShapeInfo[(int)eBodyType];
            BodyFigure curBodyLoader = m_szBodyFigure[(int)eBodyType];
            // 需要卸载
            if (null == newFigureInfo)
            {
                if (null != curBodyLoader)
                {
                    m_szUnInstallFigureList.Add(curBodyLoader);
                    m_szBodyFigure[(int)eBodyType] = null;
                }
                continue;
            }
            //需要安装
            BodyFigure newBodyLoader = null;
            if (null == curBodyLoader)
            {
                // Empty slot: a new figure starts loading for the wanted resource.
                newBodyLoader = BodyFigure.LoadFigure(newFigureInfo.m_nFigureID, eBodyType, newFigureInfo.m_strFigureRes);
            }
            else if (curBodyLoader.BodyRes != newFigureInfo.m_strFigureRes)
            {
                m_szUnInstallFigureList.Add(curBodyLoader);
                newBodyLoader = BodyFigure.LoadFigure(newFigureInfo.m_nFigureID, eBodyType, newFigureInfo.m_strFigureRes);
            }
            else if (curBodyLoader.BodyRes == newFigureInfo.m_strFigureRes)
            {
                // Same resource: nothing is reloaded, but the slot is returned so ProcessBody can
                // refresh its effects.
                sameParts.Add(curBodyLoader.BodyType);
                continue;
            }
            
            //需要安装
            if (null != newBodyLoader)
            {
                // Accessory figures get their idle and special animation names before they load,
                // so InstallAccessoryBody can find the clips.
                if (GlobalFunc.IsAccessoryPart(newBodyLoader.BodyType))
                {
                    Body_Accessory accessoryFigure = (Body_Accessory)newBodyLoader;
                    accessoryFigure.ChangeIdleAni(newFigureInfo.m_strIdleAni);
                    accessoryFigure.ChangeSpecialAni(newFigureInfo.m_strSpecialAni);
                }
                installFigures.Add(newBodyLoader);
                // The slot points at the new figure while it is still loading; readers of this
                // array guard on BodyReady for that reason.
                m_szBodyFigure[(int)eBodyType] = newBodyLoader;
            }
        }
    }

    /// <summary>
    /// Waits for each figure in list order, then decides if its resource is missing and should
    /// trigger the fallback.
    /// </summary>
    private IEnumerator PrepareBody(List<BodyFigure> installFigures)
    {
        // The missing-resource results are reset on each pass, so the second pass in ProcessBody
        // reports only its own figures.
        m_NotExistResList.Clear();
        m_bNotExistRes = false;
        for (int i = 0; i < installFigures.Count; ++i)
        {
            if (null != installFigures[i])
            {
                while (!installFigures[i].BodyReady)
                {
                    yield return null;
                }

                bool isDefaultCloth = false;
                // A figure counts as default cloth only when its slot has a default for the
                // player's sex and the figure id equals that default; a missing default-cloth
                // resource is not flagged.
                if (ItemBagLogic.Instance.GetAllDefaultClothEquips(m_OwnerPlayer.PlayerAttr.AttrData.Sex).ContainsKey(installFigures[i].BodyType))
                {
                    isDefaultCloth =
                        (ItemBagLogic.Instance.GetDefaultClothEquip(installFigures[i].BodyType, m_OwnerPlayer.PlayerAttr.AttrData.Sex) ==
                         installFigures[i].FigureID);
                }
                else
                {
                    isDefaultCloth = false;
                }
                
                if (installFigures[i].BodyReady && !installFigures[i].ExistRes && !isDefaultCloth)
                {
                    m_bNotExistRes = true;
                    // Missing resources are recorded as item data so ProcessBody can take those
                    // items off through the fitting logic.
                    StaticData.ItemStaticData itemInfo = GlobalFunc.GetStaticDataById<StaticData.ItemStaticData>(installFigures[i].FigureID);
                    if (null != itemInfo)
                    {
                        m_NotExistResList.Add(itemInfo);
                    }
                }
            }
        }
    }
    private void InstallBody(BodyFigure bodyFigure)
    {
        if (null != bodyFigure)
        {
            // The figure is created with the stored layer and light setting, then bound according
            // to its part kind; jewelry is bound the same way as accessories.
            bodyFigure.CreateFigure(m_eBodyLayer, m_bUseLightProb);
            if (GlobalFunc.IsClothPart(bodyFigure.BodyType))
            {
                InstallClothBody((Body_Cloth)bodyFigure);
            }
            else if (GlobalFunc.IsSurfacePart(bodyFigure.BodyType))
            {
                InstallSurfaceBody((Body_Surface)bodyFigure);
            }
            else if (GlobalFunc.IsAccessoryPart(bodyFigure.BodyType))
            {
                InstallAccessoryBody((Body_Accessory)bodyFigure);
            }
            else if (GlobalFunc.IsJewelryPart(bodyFigure.BodyType))
            {
                InstallAccessoryBody((Body_Accessory)bodyFigure);
            }
        }
    }
    private void UninstallBody(BodyFigure bodyFigure)
    {
        if (null != bodyFigure)
        {
            // Before a skin surface is released, every cloth slot in the Cloth_Hair to Cloth_Scarf
            // range reverts materials it borrowed from it. These slots must hold only Body_Cloth
            // figures or null for the cast to hold.
            if (GlobalFunc.IsSurfacePart(bodyFigure.BodyType))
            {
                for (StaticData.EItemType eClothType = StaticData.EItemType.Cloth_Hair; eClothType <= StaticData.EItemType.Cloth_Scarf; ++eClothType)
                {
                    Body_Cloth clothBody = (Body_Cloth)m_szBodyFigure[(int)eClothType];
                    RevertClothSurface(clothBody);
                }
            }
            bodyFigure.ReleaseFigure();
        }
    }

    private void InstallClothBody(Body_Cloth clothBodyFigure)
    {
        if (null != clothBodyFigure)
        {
            // Each skinned mesh is rebound to bones of this skeleton, then the currently loaded
            // skin surfaces are applied to the new cloth.
            List<SkinnedMeshRenderer> clothBodyNodes = clothBodyFigure.ClothBodyNodes;
            for (int i = 0; i < clothBodyNodes.Count; ++i)
            {
                SkinnedMeshRenderer curClothNode = clothBodyNodes[i];
                string[] szBindBoneNames = clothBodyFigure.GetBindBoneNames(curClothNode);
                BindSkinedBodyBone(curClothNode, szBindBoneNames);
            }
            ChangeClothSurface(clothBodyFigure);
        }
    }

    private void InstallSurfaceBody(Body_Surface surfaceBodyFigure)
    {
        if (null != surfaceBodyFigure)
        {
            List<SkinnedMeshRenderer> surfaceBodyNodes = surfaceBodyFigure.SurfaceBodyNode;
            for (int i = 0; i < surfaceBodyNodes.Count; ++i)
            {
                SkinnedMeshRenderer curSurfaceNode = surfaceBodyNodes[i];
                string[] szBindBoneNames = surfaceBodyFigure.GetBindBoneNames(curSurfaceNode);
                BindSkinedBodyBone(curSurfaceNode, szBindBoneNames);
            }
            // Reapplies the new skin to every loaded cloth, so clothes and surfaces end up matched
            // whichever loads first.
            for (StaticData.EItemType eClothType = StaticData.EItemType.Cloth_Hair; eClothType <= StaticData.EItemType.Cloth_Scarf; ++eClothType)
            {
                Body_Cloth clothFigure = (Body_Cloth)m_szBodyFigure[(int)eClothType];
                ChangeClothSurface(clothFigure);
            }
        }
    }

    private void InstallAccessoryBody(Body_Accessory accessoryFigure)
    {
        if (null != accessoryFigure)
        {
            List<GameObject> accessoryBodyNodes = accessoryFigure.AccessoryBodyNodes;
            List<AnimationClip> szIdleClips = accessoryFigure.GetIdleClips();

            for (int i = 0; i < accessoryBodyNodes.Count; ++i)
            {
                GameObject curAccessoryNode = accessoryBodyNodes[i];
                string strBoneName = accessoryFigure.GetAssignBoneName(curAccessoryNode);
                Vector3 assignPosition = accessoryFigure.GetAssignBonePosition(curAccessoryNode);
                Vector3 assignRotation = accessoryFigure.GetAssignBoneRotation(curAccessoryNode);
                // Attached at local scale one under a bone, an accessory on a boy skeleton
                // inherits the 1.086 root scale.
                AssignExternBodyLocation(curAccessoryNode, strBoneName, assignPosition, assignRotation);
                if (null != curAccessoryNode.animation)
                {
                    for (int j = 0; j < szIdleClips.Count; ++j)
                    {
                        // Clips are matched by name prefix: a node named Wing takes a clip named
                        // Wing_idle. The clip is played on layer 1 as a looping Idle.
                        if (szIdleClips[j].name.StartsWith(curAccessoryNode.name))
                        {
                            curAccessoryNode.animation.AddClip(szIdleClips[j], "Idle");
                            curAccessoryNode.animation["Idle"].wrapMode = WrapMode.Loop;
                            curAccessoryNode.animation["Idle"].layer = 1;
                            curAccessoryNode.animation["Idle"].weight = 1.0f;
                            curAccessoryNode.animation.Play("Idle");
                        }
                    }
                }
            }
        }
    }

    private void ReplayAccessoryAni(Body_Accessory accessoryFigure)
    {
        if (null != accessoryFigure)
        {
            List<GameObject> accessoryBodyNodes = accessoryFigure.AccessoryBodyNodes;
            for (int i = 0; i < accessoryBodyNodes.Count; ++i)
            {
                GameObject curAccessoryNode = accessoryBodyNodes[i];
                // Only nodes that received an Idle clip at install are touched; the component is
                // switched off and back on.
                if (null != curAccessoryNode.animation && null != curAccessoryNode.animation.GetClip("Idle"))
                {
                    curAccessoryNode.animation.enabled = false;
                    curAccessoryNode.animation.enabled = true;
                }
            }
        }
    }

    private void ChangeClothSurface(Body_Cloth clothBodyFigure)
    {
        if (null != clothBodyFigure)
        {
            // Suit, coat and hand cloth take the hand skin material and suit, pant and shoes take
            // the leg skin, so a suit gets both. Surfaces not yet loaded or without a material are
            // skipped.
            if (clothBodyFigure.BodyType == StaticData.EItemType.Cloth_Suit
            || clothBodyFigure.BodyType == StaticData.EItemType.Cloth_Coat
            || clothBodyFigure.BodyType == StaticData.EItemType.Cloth_Hand)
            {
                Body_Surface surfaceBody = (Body_Surface)m_szBodyFigure[(int)StaticData.EItemType.Surface_Hand];
                if (null != surfaceBody && null != surfaceBody.SurfaceBodyMaterial)
                {
                    clothBodyFigure.ChangeBodySurface(surfaceBody.SurfaceBodyMaterial);
                }
            }
            if (clothBodyFigure.BodyType == StaticData.EItemType.Cloth_Suit
            || clothBodyFigure.BodyType == StaticData.EItemType.Cloth_Pant
            || clothBodyFigure.BodyType == StaticData.EItemType.Cloth_Shoes)
            {
                Body_Surface surfaceBody = (Body_Surface)m_szBodyFigure[(int)StaticData.EItemType.Surface_Leg];
                if (null != surfaceBody && null != surfaceBody.SurfaceBodyMaterial)
                {
                    clothBodyFigure.ChangeLegSurface(surfaceBody.SurfaceBodyMaterial);
                }
            }
        }
    }

    private void RevertClothSurface(Body_Cloth clothBodyFigure)
    {
        // Figures never created have nothing to revert; the same part split as in
        // ChangeClothSurface decides which materials go back.
        if (null != clothBodyFigure && true == clothBodyFigure.HasCreated)
        {
            if (clothBodyFigure.BodyType == StaticData.EItemType.Cloth_Suit
            || clothBodyFigure.BodyType == StaticData.EItemType.Cloth_Coat
            || clothBodyFigure.BodyType == StaticData.EItemType.Cloth_Hand)
            {
                clothBodyFigure.RevertBodySurface();
            }
            if (clothBodyFigure.BodyType == StaticData.EItemType.Cloth_Suit
            || clothBodyFigure.BodyType == StaticData.EItemType.Cloth_Pant
            || clothBodyFigure.BodyType == StaticData.EItemType.Cloth_Shoes)
            {
                clothBodyFigure.RevertLegSurface();
            }
        }
    }

    private void BindSkinedBodyBone(SkinnedMeshRenderer bodyNode, string[] szBoneNames)
    {
        if (null != bodyNode)
        {
            // The renderer is moved under the skeleton root with its transform reset, so its own
            // skeleton is no longer used.
            bodyNode.transform.SetParent(m_BodyNode);
            bodyNode.transform.localPosition = Vector3.zero;
            bodyNode.transform.localRotation = Quaternion.Euler(Vector3.zero);
            bodyNode.transform.localScale = Vector3.one;
            if (null != szBoneNames)
            {
                List<Transform> assignBodyBones = new List<Transform>();
                for (int i = 0; i < szBoneNames.Length; ++i)
                {
                    string strBoneName = szBoneNames[i];
                    // Bones are looked up by name under this skeleton, and the bones array is
                    // rebuilt in the given name order. Names resolving to the root itself are
                    // skipped.
                    Transform assignBone = m_BodyNode.Find(strBoneName);
                    if (assignBone != m_BodyNode)
                    {
                        assignBodyBones.Add(assignBone);
                    }
                }
                // If no names resolve, the renderer keeps its existing bones array.
                if (assignBodyBones.Count > 0)
                {
                    bodyNode.bones = assignBodyBones.ToArray();
                }
            }
        }
    }

    private void AssignExternBodyLocation(GameObject bodyNode, string strBoneName, Vector3 assignPosition, Vector3 assignRotation)
    {
        // A name that resolves to the skeleton root sends the part to the player's rotation pivot
        // instead of to a bone.
        Transform assignParent = m_BodyNode.Find(strBoneName);
        if (assignParent == m_BodyNode)
        {
            assignParent = m_OwnerPlayer.RolePivot.PlayerRot;
        }
        bodyNode.transform.SetParent(assignParent);
        bodyNode.transform.localPosition = assignPosition;
        bodyNode.transform.localRotation = Quaternion.Euler(assignRotation);
        bodyNode.transform.localScale = Vector3.one;
    }

    private void AssignExternEffectLocation(GameObject effectNode, string strBoneName, Vector3 assignPosition, Vector3 assignRotation)
    {
        // 释放effect组件 避免卸载再安装时出现播放效果
        // 例：带剑绕身时的光带播放情况
        effectNode.SetActive(false);
        // Uses the same bone lookup and pivot fallback as body accessories.
        Transform assignParent = m_BodyNode.Find(strBoneName);
        if (assignParent == m_BodyNode)
        {
            assignParent = m_OwnerPlayer.RolePivot.PlayerRot;
        }
        effectNode.transform.SetParent(assignParent);
        effectNode.transform.localPosition = assignPosition;
        effectNode.transform.localRotation = Quaternion.Euler(assignRotation);
        effectNode.transform.localScale = Vector3.one;

        effectNode.SetActive(true);
    }

    private IEnumerator ProcessBody()
    {
        // Order matters here. Changes are collected, new figures are awaited, and only then are
        // old figures released, new ones installed and effects refreshed.
        List<BodyFigure> installLoaders = new List<BodyFigure>();
        List<StaticData.EItemType> sameParts = new List<StaticData.EItemType>();
        CollectChange(installLoaders, sameParts);

        IEnumerator itor = PrepareBody(installLoaders);
        while (itor.MoveNext())
        {
            yield return null;
        }
        // Fallback when a figure lacks its resource. The fitting logic takes those items off, the
        // normal descriptions are rebuilt from the fitting data for every slot below Max_ToServer,
        // the figures just loaded are released, and collection and loading run again.
        if (m_bNotExistRes)
        {
            for (int i = 0; i < m_NotExistResList.Count; i++)
            {
                m_OwnerPlayer.RoleFitting.TryOffClothLogic(m_NotExistResList[i]);// 装备穿脱
            }
            StaticData.EItemType eBodyType = StaticData.EItemType.None;

            while (eBodyType < StaticData.EItemType.Max_ToServer)
            {
                FigureInfo figureInfo = CreateFigureInfo(m_OwnerPlayer.RoleFitting.GetCloth(eBodyType));
                ChangeNormalFigure(eBodyType, figureInfo);
                eBodyType++;
            }
            for (int i = 0; i < installLoaders.Count; i++)
            {
                installLoaders[i].ReleaseFigure();
            }
            installLoaders.Clear();
            sameParts.Clear();
            CollectChange(installLoaders, sameParts);
            itor = PrepareBody(installLoaders);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        // Each released figure also takes its item's effects with it.
        while (m_szUnInstallFigureList.Count > 0)
        {
            BodyFigure uninstallFigure = m_szUnInstallFigureList[0];
            m_szUnInstallFigureList.RemoveAt(0);
            if (null != uninstallFigure)
            {
                UninstallBody(uninstallFigure);
                UninstallEffectByFigureID(uninstallFigure.FigureID);
            }
        }
        List<int> nFigureIDList = new List<int>();
        for (int i = 0; i < installLoaders.Count; ++i)
        {
            BodyFigure installFigure = installLoaders[i];
            InstallBody(installFigure);
            nFigureIDList.Add(installFigure.FigureID);
        }
        // Unchanged parts have their effects removed and queued for reinstall; without the
        // removal, InstallEffect would skip their names as already present.
        for (int i = 0; i < sameParts.Count; ++i)
        {
            StaticData.EItemType eBodyType = sameParts[i];
            BodyFigure bodyFigure = m_szBodyFigure[(int)eBodyType];
            UninstallEffectByFigureID(bodyFigure.FigureID);
            nFigureIDList.Add(bodyFigure.FigureID);
        }
        // The halo is read from the normal descriptions even while shapeshifted. Without a halo
        // item, the installed halo effect is removed.
        FigureInfo halosInfo = m_szNormalInfo[(int)StaticData.EItemType.Suit_Halos];
        if (null == halosInfo && !string.IsNullOrEmpty(m_HalosEffectName))
        {
            UninstallEffect(m_HalosEffectName);
            m_HalosEffectName = string.Empty;
        }
        if (null != halosInfo)
        {
            StaticData.ItemStaticData itemInfo = GlobalFunc.GetStaticDataById<StaticData.ItemStaticData>(halosInfo.m_nFigureID);
            if (null != itemInfo)
            {
                // Only the first entry of the halo item's semicolon-separated effect list names
                // the halo.
                string[] effectNames = itemInfo.EffectInfo.Split(new char[] { ';' });
                string halosEffectName = effectNames[0];
                // A first halo, or one whose name differs from the installed one, queues the halo
                // item for effect install; replacing one first removes the old halo effect.
                if (string.IsNullOrEmpty(m_HalosEffectName) && !string.IsNullOrEmpty(halosEffectName))
                {
                    m_HalosEffectName = halosEffectName;
                    nFigureIDList.Add(halosInfo.m_nFigureID);
                }
                else if (halosEffectName != m_HalosEffectName)
                {
                    UninstallEffect(m_HalosEffectName);
                    m_HalosEffectName = halosEffectName;
                    nFigureIDList.Add(halosInfo.m_nFigureID);
                }
            }
        }
        itor = InstallEffectByFigureID(nFigureIDList);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    /// <summary>
    /// Each item's effect list is split on semicolons, so "a;b" adds two names. All names are then
    /// installed by one InstallEffect call under the effect flag.
    /// </summary>
    private IEnumerator InstallEffectByFigureID(List<int> nFigureIDList)
    {
        List<string> strEffectList = new List<string>();
        for (int i = 0; i < nFigureIDList.Count; ++i )
        {
            StaticData.ItemStaticData itemInfo = GlobalFunc.GetStaticDataById<StaticData.ItemStaticData>(nFigureIDList[i]);
            if (null != itemInfo && !string.IsNullOrEmpty(itemInfo.EffectInfo))
            {
                string[] effectNames = itemInfo.EffectInfo.Split(new char[] { ';' });
                for (int j = 0; null != effectNames && j < effectNames.Length; ++j)
                {
                    strEffectList.Add(effectNames[j]);
                }
            }
        }

        IEnumerator itor = InstallEffect(strEffectList);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    /// <summary>
    /// Mirrors the install split: every name in the item's effect list is removed, and names not
    /// installed are ignored.
    /// </summary>
    private void UninstallEffectByFigureID(int nFigureID)
    {
        StaticData.ItemStaticData itemInfo = GlobalFunc.GetStaticDataById<StaticData.ItemStaticData>(nFigureID);
        if (null != itemInfo && !string.IsNullOrEmpty(itemInfo.EffectInfo))
        {
            string[] effectNames = itemInfo.EffectInfo.Split(new char[] { ';' });
            for (int j = 0; null != effectNames && j < effectNames.Length; ++j)
            {
                UninstallEffect(effectNames[j]);
            }
        }
    }
    #endregion
}
