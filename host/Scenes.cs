// The build's scenes, as the Unity player would load them: the objects that hold the game's scripts, the quality
// Dropdown's options and the animator data the game polls. The scenes' art and layout are not here.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        Player.AddScene(0, "logo", () =>
        {
            Add<logo_script>("logo").gameObject.AddComponent<Animator>().Play("logo", 0, 0);
        });
        Player.AddScene(1, "loading", () =>
        {
            Add<loadscence>("loadscence");
            Add<NativeMedia>("NativeMedia");
            Add<MyBackTime>("MyBackTime");
        });
        Player.AddScene(2, "memu 2", () =>
        {
            var ui = Add<Uimanager>("Uimanager");
            ui.gameObject.AddComponent<AudioSource>();
            ui.gameObject.AddComponent<Camera>();
            ui.qualityDrop.options.AddRange(new[] { new Dropdown.OptionData(), new Dropdown.OptionData(), new Dropdown.OptionData() });
            // The skin panel's four bonus lines: the two rolled ones (blank children 0 and 1), then the two main ones.
            ui.skinValue.transform.GetChild(1);
            ui.skinZhuShuXing01.transform.SetParent(ui.skinValue.transform);
            ui.skinZhuShuXing02.transform.SetParent(ui.skinValue.transform);
            // The bonus kinds' names, in scrolsliderMold's order (as CreatWeaponContent names them), then each role's
            // skill (as taskManager names them); none holds the x that splits a bonus line into kind and value.
            ui.text_SkinNrmal = ui.text_SkinNrmal.Take(5).ToArray();
            ui.text_SkinSkill = ui.text_SkinSkill.Take(3).ToArray();
            foreach (var (text, kind) in ui.text_SkinNrmal.Concat(ui.text_SkinSkill).Zip(new[] { "最大生命值", "生命回复速度", "穿梭数量", "无敌时间", "元精恢复速度", "白刃技能", "刀狂技能", "雪姬技能" }))
                text.text = kind;
            // The difficulty toggles are one ToggleGroup: turning one on turns the others off.
            foreach (var toggle in ui.nanDuTogoole)
                toggle.onValueChanged.AddListener(on => { if (on) foreach (var other in ui.nanDuTogoole.Where(t => t != toggle)) other.isOn = false; });
            // Panels the scene starts with hidden.
            foreach (var panel in new[] { ui.shopMemu, ui.helpMenu, ui.tipPanel, ui.daokuangjiesuo, ui.xuejijiesuo })
                panel.SetActive(false);
            Add<GameSetting>("GameSetting");
            Add<MyWeaponGM>("MyWeaponGM");
            Add<myfuwen>("myfuwen");
            Add<taskManager>("taskManager");
            Add<levelButton>("levelButton");
            Add<rankscroll>("rankscroll");
            Add<ShareDemo>("ShareDemo");
            Add<Tip>("Tip");
        });
        Player.AddScene(3, "game", () => Game(0));
        Player.AddScene(4, "boss 1", () => Game(1));
        Player.AddScene(5, "boss 2", () => Game(2));
        Player.AddScene(6, "boss 3", () => Game(3));
        Animator.AddTransition("TiLiAnima", "play", "Tili");
        Animator.AddExit("TiLiAnima", "Tili", "Idle");
        Animator.AddEvent("logo", "logo", "_logocomplte");
    }

    /// <summary>The game scene; boss 1–3 are 执念, 妄念 and 贪念.</summary>
    static void Game(int boss)
    {
        var camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        foreach (var filter in new[] { typeof(CameraFilterPack_Color_GrayScale), typeof(CameraFilterPack_Drawing_BluePrint), typeof(CameraFilterPack_Edge_Golden),
                     typeof(CameraFilterPack_Edge_Neon), typeof(CameraFilterPack_Edge_Sobel), typeof(CameraFilterPack_FX_Spot) })
            camera.AddComponent(filter);
        var game = camera.AddComponent<GameManger>();
        game.isBossScence = boss > 0;
        // Panels, and the tutorial's masks and arrows, the scene starts with hidden.
        foreach (var panel in new[] { game.MemuGameover, game.fuHuoBtn, game.playButton, game.jiaoCheng, game.frist_juanzhouMemu, game.frist_wudiMemu, game.frist_xuepingMemu, game.frist_flyMemu,
                     game.AttackButMask, game.JumpButMaks, game.arrowsAttack, game.arrowsJump })
            panel.SetActive(false);
        var player = Add<playercontrol>("player");
        player.gameObject.AddComponent<Collider>();
        player.gameObject.AddComponent<AudioSource>();
        player.fangchuban.SetActive(false);
        // The trail: four materials, and four textures for each of the six trail skins.
        player.currenttuowei = player.currenttuowei.Take(4).ToArray();
        player.tuoweis = player.tuoweis.Concat(player.tuoweis).Concat(player.tuoweis).Take(24).ToArray();
        for (int i = 0; i < 3; i++)
        {
            // The three characters are the player's children 0–2, hidden until GameManger.ChoesPlayer shows one.
            player.myplayer[i].transform.SetParent(player.transform);
            player.myplayer[i].SetActive(false);
            game.myplayer[i] = player.myplayer[i];
        }
        var floors = Add<floorcreat>("floorcreat");
        // The tile prefabs' tags and layers; the soul-fire prefab is a trigger, kept off the track as a prefab is.
        floors.yufloor.tag = "yufloor";
        floors.enmy.tag = "enmy";
        floors.kongdi.tag = "kongdi";
        foreach (var item in new[] { floors.juanzhou, floors.blood, floors.wudi })
        {
            item.tag = item.name;
            item.layer = 8;
        }
        floors.reward.tag = "reward";
        floors.reward.AddComponent<Collider>();
        floors.reward.transform.position = new Vector3(0, -100, 0);
        Add<creatfloor2>("creatfloor2");
        var view = Add<cameracontrol>("cameracontrol");
        view.gameObject.AddComponent<Camera>();
        view.gameObject.AddComponent<CameraFilterPack_Edge_Neon>();
        Add<lianjiUI>("lianjiUI");
        Add<taskManager>("taskManager");
        if (boss == 0) return;
        var manager = Add<BossManager>("BossManager");
        manager.isZhiNianBoss = boss == 1;
        manager.isWangNianBoss = boss == 2;
        manager.isTanNianBoss = boss == 3;
        // The boss's Animator and its model (child 0, turned toward the player); the encounter point 10 tiles ahead.
        manager.gameObject.AddComponent<Animator>();
        new GameObject("boss").transform.SetParent(manager.transform);
        manager.targetPos.transform.position = new Vector3(0, 0, 20);
        Add<CamFollow>("CamFollow").gameObject.AddComponent<Camera>();
    }

    static T Add<T>(string name) where T : MonoBehaviour
    {
        return new GameObject(name).AddComponent<T>();
    }
}
