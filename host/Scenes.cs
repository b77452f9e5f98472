// The build's scenes, as the Unity player would load them: the objects that hold the game's scripts, the quality
// Dropdown's options and the animator data the game polls. The scenes' art and layout are not here.
using System;
using System.Collections.Generic;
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
        camera.AddComponent<GameManger>().isBossScence = boss > 0;
        Add<playercontrol>("player").gameObject.AddComponent<Collider>();
        Add<floorcreat>("floorcreat");
        Add<creatfloor2>("creatfloor2");
        Add<cameracontrol>("cameracontrol").gameObject.AddComponent<CameraFilterPack_Edge_Neon>();
        Add<lianjiUI>("lianjiUI");
        Add<taskManager>("taskManager");
        if (boss == 0) return;
        var manager = Add<BossManager>("BossManager");
        manager.isZhiNianBoss = boss == 1;
        manager.isWangNianBoss = boss == 2;
        manager.isTanNianBoss = boss == 3;
        manager.targetPos.transform.position = new Vector3(0, 0, 20);
        Add<CamFollow>("CamFollow").gameObject.AddComponent<Camera>();
    }

    static T Add<T>(string name) where T : MonoBehaviour
    {
        return new GameObject(name).AddComponent<T>();
    }
}
