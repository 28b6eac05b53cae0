/*
 * Tests the player model, its clothing and animation, inside a temporary app dir. World resets the
 * engine, writes empty art files where the loaders look, loads the skeleton and stand clips, and
 * sets a three-row item table. Girl builds a female player from name/value attribute pairs. Run
 * drives coroutines one step a frame. The last tests cover single components on their own: the
 * animation event dispatcher, EffectStatus and MLookAt.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Protocols;
using ProtoBuf;
using StaticData;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class PlayerTests
{
    /// <summary>
    /// ChangeType serializes a row and reads it back as ItemStaticData, so these member numbers
    /// carry the id, type, resource name and effects across.
    /// </summary>
    [ProtoContract]
    private class ItemRow
    {
        [ProtoMember(1)] public int Id;
        [ProtoMember(2)] public int Type;
        [ProtoMember(3)] public string ModuleName;
        /// <summary>
        /// Effects are a semicolon list, so "fx_a;fx_b" gives two effect objects.
        /// </summary>
        [ProtoMember(4)] public string EffectInfo;
    }

    private static ItemStaticData Item(int id, EItemType type, string res, string effects)
    {
        return Serializer.ChangeType<ItemRow, ItemStaticData>(new ItemRow { Id = id, Type = (int)type, ModuleName = res, EffectInfo = effects });
    }

    /// <summary>Drives a routine as its callers do: one step a frame.</summary>
    private static void Run(IEnumerator routine)
    {
        // The guard of 100 steps makes a routine that never ends fail the test instead of hanging
        // it.
        for (int i = 0; routine.MoveNext(); i++)
        {
            Assert.True(i < 100);
            EngineLoop.RunFrame();
        }
        // One more frame after the routine ends lets work queued by its last step settle.
        EngineLoop.RunFrame();
    }

    private static void Art(params string[] files)
    {
        foreach (string file in files)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(GlobalDefine.AppDir + file));
            // Empty files are enough here, because these tests need only the paths to exist.
            File.WriteAllBytes(GlobalDefine.AppDir + file, new byte[0]);
        }
    }

    /// <summary>A new world with the skeleton and stand clips loaded, as after login.</summary>
    private static TempAppDir World(params string[] files)
    {
        EngineLoop.Reset();
        TempAppDir dir = new TempAppDir();
        // The skeleton and both stand clips are always written, because every player needs them.
        Art("/Dress/bone.drs", "/Animation/t_waitstand_girl.ani", "/Animation/t_waitstand_boy.ani");
        Art(files);
        BoneLoader boneLoader = BoneLoader.LoadBone();
        Assert.True(EngineLoop.RunUntil(() => boneLoader.AssetReady));
        Run(AnimationLoader.LoadStandAni());
        // Only coat_g's art is ever written by the tests, so coat_lost and pant_lost stand for
        // items without art.
        StaticDataVisitor.Instance.SetTable(typeof(ItemStaticData), new List<ItemStaticData>
        {
            Item(220027, EItemType.Cloth_Coat, "coat_g", "fx_a;fx_b"),
            Item(220028, EItemType.Cloth_Coat, "coat_lost", ""),
            Item(230011, EItemType.Cloth_Pant, "pant_lost", ""),
        });
        // The caller owns the dir and disposes it.
        return dir;
    }

    private static GamePlayer Girl(params object[] attrs)
    {
        PlayerAttrData attrData = new PlayerAttrData();
        Dictionary<string, object> dic = new Dictionary<string, object> { { "Sex", (int)ESex.Female } };
        // Pairs overwrite entries, so ("Cloth_Coat", 220027) sets that slot, and a "Sex" pair
        // would replace the default.
        for (int i = 0; i < attrs.Length; i += 2)
        {
            dic[(string)attrs[i]] = attrs[i + 1];
        }
        attrData.Merge(dic);
        return GamePlayer.CreatePlayer(attrData, true);
    }

    [Fact]
    public void BodyWearsItemPartAndEffectsAndDropsThemOnNull()
    {
        using (World("/Dress/coat_g.drs", "/Dress/fx_a.drs", "/Dress/fx_b.drs"))
        {
            GamePlayer player = Girl("Cloth_Coat", 220027);
            // The coat node takes the body's layer, and each effect goes under PlayerRot.
            Run(player.CreateBody(EGameLayer.Player_SceneBody));

            Transform coat = player.RoleBody.BodyNode.Find("coat_g");
            Assert.Equal((int)EGameLayer.Player_SceneBody, coat.gameObject.layer);
            Assert.NotNull(player.RolePivot.PlayerRot.Find("fx_a"));
            Assert.NotNull(player.RolePivot.PlayerRot.Find("fx_b"));
            Assert.True(player.BodyReady);

            // A null item takes off the coat. After the rebuild, the coat node and both effects
            // are gone.
            Run(player.RoleBody.ChangeNormalInfo(EItemType.Cloth_Coat, null));
            Run(player.RoleBody.RebuildBody());
            Assert.Null(player.RoleBody.BodyNode.Find("coat_g"));
            Assert.Equal(0, player.RolePivot.PlayerRot.childCount);
        }
    }

    [Fact]
    public void ItemWithoutArtIsTakenOff()
    {
        using (World("/Dress/coat_g.drs"))
        {
            // The pant has no art file, so it is left out of the fitting while the coat stays.
            GamePlayer player = Girl("Cloth_Coat", 220027, "Cloth_Pant", 230011);
            Run(player.CreateBody(EGameLayer.Player_UIBody));
            Assert.Null(player.RoleFitting.GetCloth(EItemType.Cloth_Pant));
            Assert.NotNull(player.RoleBody.BodyNode.Find("coat_g"));

            // Trying on a coat with no art does not keep coat_g: the coat slot becomes empty.
            Run(player.RoleFitting.TryOnCloth(GlobalFunc.GetStaticDataById<ItemStaticData>(220028)));
            Assert.Null(player.RoleFitting.GetCloth(EItemType.Cloth_Coat));
            Assert.Null(player.RoleBody.BodyNode.Find("coat_lost"));
        }
    }

    [Fact]
    public void AnimationStandsWalksAndDancesAtSongSpeed()
    {
        using (World("/Animation/t_walk_girl.ani"))
        {
            GamePlayer player = Girl();
            PlayerAni ani = player.RoleAni;
            Assert.True(ani.IsPlaying("Stand"));

            // The move clips must be loaded and added before Walk can replace Stand.
            Run(AnimationLoader.LoadPlayerMoveAni());
            ani.AddMoveAni();
            ani.ChangePlayerAnimation(PlayerMoveType.Walk);
            Assert.True(ani.IsPlaying("Walk") && !ani.IsPlaying("Stand"));
            // Standing removes the Walk clip again.
            ani.PlayerJustStand();
            Assert.Null(ani.OwnerAni["Walk"]);
            Assert.True(ani.IsPlaying("Stand"));

            List<string> errors = new List<string>();
            Application.LogCallback log = (text, stack, type) => errors.Add(text);
            Application.logMessageReceived += log;
            // A missing clip logs its path under BakDir and then a not-loaded message, and no clip
            // is added.
            ani.AddAniClip("w_x", "X");
            Application.logMessageReceived -= log;
            Assert.Equal(new[] { GlobalDefine.BakDir + "/Animation/w_x.ani", "没有加载到这个资源：w_x" }, errors);
            Assert.Null(ani.OwnerAni["X"]);

            // BPM 150 should give an animator speed of 1.25.
            PlayerAni.SetAniBPM(150);
            ani.PlayDanceAni(true, false);
            Assert.Equal(1.25f, player.RoleBody.BodyNode.GetComponent<Animator>().speed);
        }
    }

    [Fact]
    public void DanceLayersFollowMissesAfterShowTimeEndsOrIsSkipped()
    {
        using (World("/Animation/song_h.ctl"))
        {
            GamePlayer player = Girl();
            Animator animator = player.RoleBody.BodyNode.GetComponent<Animator>();
            Run(PlayerAni.PrepareDanceRoomAni("song_h", 96));
            PlayerAni.ParseDanceRoomAniData(player);
            player.RoleAni.PlayDanceAni(true, false);
            // Once show time has played and stopped, layer 0 goes back to full weight within 12
            // frames.
            player.RoleAni.PlayShowTimeAni(false);
            EngineLoop.RunFrames(12);
            player.RoleAni.StopShowTimeAni();
            EngineLoop.RunFrames(12);
            Assert.Equal(1f, animator.GetLayerWeight(0));

            // UpdateDanceAni(true) takes layer 0 to weight 0. A later call with false brings it
            // back to 1, even though show time was started again.
            player.RoleAni.UpdateDanceAni(true);
            EngineLoop.RunFrames(12);
            Assert.Equal(0f, animator.GetLayerWeight(0));
            player.RoleAni.PlayShowTimeAni(false);
            player.RoleAni.UpdateDanceAni(false);
            EngineLoop.RunFrames(12);
            Assert.Equal(1f, animator.GetLayerWeight(0));
            // The dance data is static, so it is released for later tests.
            PlayerAni.ReleaseDanceRoomAni();
        }
    }

    [Fact]
    public void AnimationLoadersAreSharedByPathUntilLastRelease()
    {
        using (World())
        {
            AnimationLoader first = AnimationLoader.LoadAnimation("T_Stand01_boy");
            // Lookup ignores case, and the stored path is lower case.
            Assert.Same(first, AnimationLoader.LoadAnimation("t_stand01_boy"));
            Assert.Equal(GlobalDefine.BakDir + "/Animation/t_stand01_boy.ani", first.m_strAssetPath);

            // Two loads make two references. One release leaves one, and the next load makes two
            // again. Two more releases reach zero, so the next load builds a new loader.
            first.ReleaseAnimation();
            Assert.Same(first, AnimationLoader.LoadAnimation("T_Stand01_boy"));
            first.ReleaseAnimation();
            first.ReleaseAnimation();
            Assert.NotSame(first, AnimationLoader.LoadAnimation("T_Stand01_boy"));
        }
    }

    [Fact]
    public void DispatcherSendsEventsToNamedTargets()
    {
        EngineLoop.Reset();
        // The dispatcher's target children are replaced by A and B.
        AniEventDispatcher dispatcher = new GameObject("Cut", typeof(Animation), typeof(AniEventDispatcher)).GetComponent<AniEventDispatcher>();
        GameObject a = new GameObject("A", typeof(AniEventReceiver));
        GameObject b = new GameObject("B", typeof(AniEventReceiver));
        dispatcher.ReplaceTargetGameObject(dispatcher.transform.Find("m_TargetGameobjects_0").gameObject, a);
        dispatcher.ReplaceTargetGameObject(dispatcher.transform.Find("m_TargetGameobjects_1").gameObject, b);

        // Events read "target;method;arg", so only B gets OnActiveFalse.
        dispatcher.OnAnimaionEvent("B;OnActiveFalse;x");
        Assert.True(a.activeSelf);
        Assert.False(b.activeSelf);

        string error = null;
        Application.LogCallback log = (text, stack, type) => error = text;
        Application.logMessageReceived += log;
        dispatcher.OnAnimaionEvent("bad");
        Application.logMessageReceived -= log;
        Assert.Equal("Animation event params not correct:bad", error);
    }

    [Fact]
    public void EffectShowsWhileHideObjectIsHitAndSliderInProgress()
    {
        EngineLoop.Reset();
        EffectStatus status = new GameObject("Status").AddComponent<EffectStatus>();
        GameObject effect = status.transform.Find("m_Effect").gameObject;
        effect.SetActive(false);
        status.transform.Find("m_SliderObj").GetComponent<Slider>().value = 0.5f;
        // HostHits adds a fake raycast hit on m_HideObj.
        EventSystem.HostHits.Add(new RaycastResult { gameObject = status.transform.Find("m_HideObj").gameObject });
        try
        {
            // With the hide object hit and the slider half done, the effect shows, and it hides
            // again once the hit is gone.
            EngineLoop.RunFrames(2);
            Assert.True(effect.activeSelf);
            EventSystem.HostHits.Clear();
            EngineLoop.RunFrame();
            Assert.False(effect.activeSelf);
        }
        finally
        {
            // HostHits is static, so it is cleared even when an assert fails.
            EventSystem.HostHits.Clear();
        }
    }

    [Fact]
    public void LookAtFacesTarget()
    {
        EngineLoop.Reset();
        MLookAt look = new GameObject("Looker").AddComponent<MLookAt>();
        Transform target = new GameObject("Target").transform;
        target.position = new Vector3(5, 0, 0);
        look.LookTarget = target;
        EngineLoop.RunFrames(2);
        // The target is on +x, so forward must equal Vector3.right within 1e-4.
        Assert.True(Vector3.Distance(Vector3.right, look.transform.forward) < 1e-4f);
    }
}
