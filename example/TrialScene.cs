// The host's part in place of Unity: builds the trial scene in code from the scripts of src/, wired
// as they expect. Missing art stays blank: a field the layout leaves empty gets a blank placeholder.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class TrialScene
{
    public const string Name = "Trial";

    // The layout: the player starts at (0, 0); boxes, gates, the repair box, Zone06, the save point
    // and the end lie along y = 0; the text zones above their gates at y = 4; one enemy of each kind
    // along y = -8, far enough apart that each can be fought alone.
    public static void Build()
    {
        new GameObject("GameStatus").AddComponent<GameStatusTrialScript>();
        new GameObject("FPSLimit").AddComponent<FPSLimitScript>();
        var canvas = new GameObject("Canvas");
        var trialCompleted = new GameObject("TrialCompleted");

        var player = Make("Player", 0, 0, "Player", 1, 1);
        player.AddComponent<Rigidbody2D>();
        var hero = player.AddComponent<TrialPlayerScript>();
        hero.bulletPrefab = Shot<TrialBulletScript>("Bullet", "Bullet", 0.5f, true);
        hero.bulletCPrefab = Shot<TrialBulletCScript>("BulletC", "BulletC", 0.5f, true);
        hero.CanvasPrefab = canvas;
        Transform target = player.transform;

        var follow = new GameObject("MainCamera").AddComponent<CameraFollowController>();
        follow.follow = player;
        follow.minCamPos = new Vector2(-10, -20);
        follow.maxCamPos = new Vector2(100, 10);
        follow.smoothTime = 0.1f;
        var miniMap = new GameObject("MiniMapCamera").AddComponent<CameraMiniMapScript>();
        miniMap.follow = target;
        miniMap.minCamPos = new Vector2(-10, -20);
        miniMap.maxCamPos = new Vector2(100, 10);
        miniMap.smoothTime = 0.1f;
        new GameObject("MiniMapMarker").AddComponent<PlayerInMiniMapScript>().player = target;
        new GameObject("MiniMapPlayer").AddComponent<TrialMiniMapPlayerScript>().player = target;
        var select = new GameObject("MunitionSelect").AddComponent<MunitionSelectScript>();
        select.boxA = Make("MunitionSlotA", -8, 6).transform;
        select.boxB = Make("MunitionSlotB", -7, 6).transform;
        select.boxC = Make("MunitionSlotC", -6, 6).transform;
        select.boxD = Make("MunitionSlotD", -5, 6).transform;
        select.boxE = Make("MunitionSlotE", -4, 6).transform;
        new GameObject("PanelPause").AddComponent<PanelPauseScript>();

        var keyA = Make("KeyABox", 4, 0, size: 1).AddComponent<TrialKeyABoxScript>();
        keyA.player = target;
        keyA.lines = new[] { "A key lies in the box.", "It opens gate A." };
        var keyB = Make("KeyBBox", 16, 0, size: 1).AddComponent<TrialKeyBBoxScript>();
        keyB.player = target;
        keyB.lines = new[] { "Key B: gate B opens." };
        var keyC = Make("KeyCBox", 28, 0, size: 1).AddComponent<TrialKeyCBoxScript>();
        keyC.player = target;
        keyC.lines = new[] { "Key C: gate C opens." };
        var keyD = Make("KeyExtraBox", 40, 0, size: 1).AddComponent<TrialKeyExtraBoxScript>();
        keyD.player = target;
        keyD.lines = new[] { "The extra key." };
        var scene = new GameObject("TrialScene").AddComponent<TrialSceneScript>();
        scene.GateAPrefab = Gate<TrialRoomAScript>("GateA", 10);
        scene.GateBPrefab = Gate<TrialRoomBScript>("GateB", 22);
        scene.GateCPrefab = Gate<TrialRoomCScript>("GateC", 34);
        scene.GateExtraPrefab = Gate<TrialRoomExtraScript>("GateExtra", 46);
        scene.ZoneA = Make("ZoneA", 10, 4, size: 2);
        scene.ZoneA.AddComponent<TrialZoneAScript>().lines = new[] { "Gate A is locked: find key A." };
        scene.ZoneB = Make("ZoneB", 22, 4, size: 2);
        scene.ZoneB.AddComponent<TrialZoneBScript>().lines = new[] { "Gate B is locked." };
        scene.ZoneC = Make("ZoneC", 34, 4, size: 2);
        scene.ZoneC.AddComponent<TrialZoneCScript>().lines = new[] { "Gate C is locked." };
        scene.ZoneD = Make("ZoneExtra", 46, 4, size: 2);
        scene.ZoneD.AddComponent<TrialZoneExtraScript>().lines = new[] { "The extra gate." };
        scene.CanvasPrefab = canvas;
        scene.TrialCompletedPrefab = trialCompleted;

        var munitionC = Make("MunitionCBox", 52, 0, size: 1).AddComponent<TrialMunitionnCBoxScript>();
        munitionC.player = target;
        munitionC.lines = new[] { "Bullet C found." };
        var boxA = Make("ResourcesBoxA", 58, 0, size: 1).AddComponent<TrialResourcesBoxAScript>();
        boxA.player = target;
        boxA.lines = new[] { "Ammunition and armour." };
        var boxB = Make("ResourcesBoxB", 64, 0, size: 1).AddComponent<TrialResourcesBoxBScript>();
        boxB.player = target;
        boxB.lines = new[] { "More armour." };
        var boxC = Make("ResourceCBox", 70, 0, size: 1).AddComponent<TrialResourceCBoxScript>();
        boxC.player = target;
        boxC.lines = new[] { "Lots of ammunition." };
        Make("RepairBox", 76, 0, "RecoveryArmor", 1, 1);
        Make("Zone06", 82, 0, "Zone06", 2, 2).AddComponent<TrialZone06Script>();
        Make("SavePoint", 88, 0).AddComponent<PanelSaveScript>();
        var end = Make("TrialEnd", 100, 0, size: 4).AddComponent<TrialDemoCompletedScript>();
        end.CanvasPrefab = canvas;
        end.TrialCompletedPrefab = trialCompleted;

        var hit = Prefab<DestroyImpactParticles>("HitParticles");
        var defeat = Prefab<DestroyEnemyDefeatParticles>("DefeatParticles");
        var orb = Prefab<DestroyOrbe>("Orb", "Orbe", 1);
        var e01 = Enemy<TrialEnemy01Script>("Enemy01", 0);
        (e01.player, e01.HitParticlesPrefab, e01.EnemyDefeatParticlesPrefab, e01.OrbePrefab) = (target, hit, defeat, orb);
        var e02 = Enemy<TrialEnemy02BScript>("Enemy02B", 14);
        (e02.player, e02.HitParticlesPrefab, e02.EnemyDefeatParticlesPrefab, e02.OrbePrefab) = (target, hit, defeat, orb);
        e02.ProjectilPrefab = Shot<TrialProjectilE02BScript>("ProjectilE02B", "EProjectil", 0.5f);
        var e03 = Enemy<TrialEnemy03AScript>("Enemy03A", 28);
        (e03.player, e03.HitParticlesPrefab, e03.EnemyDefeatParticlesPrefab, e03.OrbePrefab) = (target, hit, defeat, orb);
        e03.Enemy03BulletPrefab = Shot<TrialEnemy03BulletScript>("Enemy03Bullet", "EProjectil", 0.5f, true);
        var e04 = Enemy<TrialEnemy04AScript>("Enemy04A", 42);
        (e04.player, e04.HitParticlesPrefab, e04.EnemyDefeatParticlesPrefab, e04.OrbePrefab) = (target, hit, defeat, orb);
        e04.ProjectilPrefab = Shot<TrialProjectilE04AScript>("AttackE04A", "EnemyAttack", 4);
        var e05 = Enemy<TrialEnemy05AScript>("Enemy05A", 56);
        (e05.player, e05.HitParticlesPrefab, e05.EnemyDefeatParticlesPrefab, e05.OrbePrefab) = (target, hit, defeat, orb);
        e05.ProjectilPrefab = Shot<TrialProjectilE05AScript>("ProjectilE05A", "EProjectil", 0.5f);
        var e06 = Enemy<TrialEnemy06Script>("Enemy06", 70);
        (e06.player, e06.HitParticlesPrefab, e06.EnemyDefeatParticlesPrefab, e06.OrbePrefab) = (target, hit, defeat, orb);
        e06.ProjectilPrefab = Shot<TrialProjectilE06Script>("AttackE06", "EnemyAttack", 4);
        var e07 = Enemy<TrialEnemy07Script>("Enemy07", 84);
        (e07.player, e07.HitParticlesPrefab, e07.EnemyDefeatParticlesPrefab, e07.OrbePrefab) = (target, hit, defeat, orb);
        e07.ProjectilPrefab = Shot<TrialProjectilE07CScript>("AttackE07C", "EnemyAttack", 4);
        var e11 = Enemy<TrialEnemy11BScript>("Enemy11B", 98);
        (e11.player, e11.HitParticlesPrefab, e11.EnemyDefeatParticlesPrefab, e11.OrbePrefab) = (target, hit, defeat, orb);
        e11.ProjectilPrefab = Shot<TrialProjectilE11BScript>("ProjectilE11B", "EProjectil", 0.5f);

        foreach (GameObject go in Engine.Objects.Concat(prefabs).ToList())
        {
            Fill(go);
        }
        prefabs.Clear();
    }

    private static readonly List<GameObject> prefabs = new List<GameObject>();

    /// <summary>An object at (x, y), with a trigger box of that size when size is given.</summary>
    private static GameObject Make(string name, float x, float y, string tag = "Untagged", float size = 0, float height = 0)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, y, 0);
        if (size > 0)
        {
            go.AddComponent<BoxCollider2D>().size = new Vector2(size, height > 0 ? height : size);
        }
        return go;
    }

    private static GameObject Prefab<T>(string name, string tag = "Untagged", float size = 0) where T : MonoBehaviour, new()
    {
        GameObject go = Engine.Prefab(name);
        go.tag = tag;
        if (size > 0)
        {
            go.AddComponent<BoxCollider2D>().size = new Vector2(size, size);
        }
        go.AddComponent<T>();
        prefabs.Add(go);
        return go;
    }

    /// <summary>A shot prefab: its script, a trigger box of that size and, where it flies by velocity, a body.</summary>
    private static GameObject Shot<T>(string name, string tag, float size, bool body = false) where T : MonoBehaviour, new()
    {
        GameObject go = Prefab<T>(name, tag, size);
        if (body)
        {
            go.AddComponent<Rigidbody2D>();
        }
        return go;
    }

    private static T Enemy<T>(string name, float x) where T : MonoBehaviour, new()
    {
        GameObject go = Make(name, x, -8, "Enemy", 1);
        go.AddComponent<Rigidbody2D>();
        return go.AddComponent<T>();
    }

    private static SpriteRenderer Gate<T>(string name, float x) where T : MonoBehaviour, new()
    {
        GameObject go = Make(name, x, 0);
        go.AddComponent<T>();
        return go.AddComponent<SpriteRenderer>();
    }

    /// <summary>
    /// Each field of the scripts that the layout leaves empty gets a blank placeholder named after its
    /// owner and the field: a GameObject field an object of its own, a Text or Image field an object
    /// with that component, a Transform field the owner's transform, another component field the
    /// owner's component, an AudioClip field a clip of that name.
    /// </summary>
    private static void Fill(GameObject owner)
    {
        foreach (MonoBehaviour script in owner.Components.OfType<MonoBehaviour>().ToList())
        {
            foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if ((!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || f.GetValue(script) != null)
                {
                    continue;
                }
                string name = owner.name + "." + f.Name;
                Type type = f.FieldType;
                object value = null;
                if (type == typeof(GameObject))
                {
                    value = new GameObject(name);
                }
                else if (type == typeof(Text) || type == typeof(Image))
                {
                    value = Add(new GameObject(name), type);
                }
                else if (type == typeof(AudioClip))
                {
                    value = new AudioClip(name);
                }
                else if (typeof(Component).IsAssignableFrom(type))
                {
                    value = owner.Components.FirstOrDefault(type.IsInstanceOfType) ?? Add(owner, type == typeof(Collider2D) ? typeof(BoxCollider2D) : type);
                }
                if (value != null)
                {
                    f.SetValue(script, value);
                }
            }
        }
    }

    private static object Add(GameObject go, Type type) =>
        typeof(GameObject).GetMethod(nameof(GameObject.AddComponent)).MakeGenericMethod(type).Invoke(go, null);
}
