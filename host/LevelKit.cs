// What every playable scene holds besides its rooms: the managers (made first, so they awake first),
// the HUD, the pause menu and the player.
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;

internal static class LevelKit
{
    /// <summary>
    /// Layer indices. LayerProp and LayerPlayerWeapon must equal the constants of the same name in
    /// LevelPrefabs.
    /// </summary>
    private const int LayerUI = 5;
    private const int LayerWorld = 8;
    private const int LayerProp = 9;
    private const int LayerPlayer = 10;
    private const int LayerPlayerHitbox = 12;
    private const int LayerPlayerWeapon = 13;
    private const int LayerDiegeticUI = 20;
    private const int LayerPostProcess = 21;

    /// <summary>RoomManager, EnemyManager, PlayerManager, GameManager, TutorialManager, SceneCamera, HUD, PauseMenu, in that order.</summary>
    public static void MakeManagers(LevelPrefabs prefabs)
    {
        Kit.Make("RoomManager").AddComponent<RoomManager>();
        Kit.Make("EnemyManager").AddComponent<EnemyManager>();
        Kit.Make("PlayerManager").AddComponent<PlayerManager>();
        // GameManager is handed the Cheats and Music prefabs as its crucial prefabs.
        Kit.Add<GameManager>(Kit.Make("GameManager"), "_crucialPrefabs", new[] { prefabs.Cheats, prefabs.Music });
        Kit.Add<TutorialManager>(Kit.Make("TutorialManager"), "_tutorialSound", Kit.Sound("TutorialPrompt"));

        GameObject sceneCamera = Kit.Make("SceneCamera", null, new Vector3(5f, 8f, -4f));
        sceneCamera.transform.localRotation = Quaternion.Euler(45f, 0f, 0f);
        sceneCamera.AddComponent<Camera>();
        sceneCamera.AddComponent<SceneCamera>();

        MakeHud();
        MakePauseMenu(prefabs.ClickSound);
    }

    private static void MakeHud()
    {
        GameObject hud = Kit.Make("HUD", null, null, LayerUI);

        // The damage overlay is red but starts fully transparent. The fade overlay starts opaque
        // black, so a level begins faded out. Host.State reports both alphas.
        Image damageOverlay = Kit.Make("DamageOverlay", hud.transform, null, LayerUI).AddComponent<Image>();
        damageOverlay.color = new Color(1f, 0f, 0f, 0f);
        Image fadeOverlay = Kit.Make("FadeOverlay", hud.transform, null, LayerUI).AddComponent<Image>();
        fadeOverlay.color = new Color(0f, 0f, 0f, 1f);

        // The counter, timer and tutorial go on the diegetic UI layer, unlike the HUD root and
        // overlays on the UI layer.
        GameObject ammoCounter = Kit.Make("AmmoCounter", hud.transform, new Vector3(-0.8f, -0.45f, 1f), LayerDiegeticUI);
        GameObject bullet = Kit.Make("Bullet", ammoCounter.transform, null, LayerDiegeticUI);
        GameObject bulletMesh = Kit.Make("Mesh", bullet.transform, null, LayerDiegeticUI);
        LevelPrefabs.Paint(bulletMesh, "AmmoBullet");
        // The bullet is built once as AmmoCounter's prototype; its mesh child is passed to it
        // separately.
        Kit.Add<AmmoCounterBullet>(bullet, "_meshTransform", bulletMesh.transform);
        Kit.Add<AmmoCounter>(ammoCounter, "_bulletPrototype", bullet);

        GameObject timer = Kit.Make("Timer", hud.transform, new Vector3(0f, 0.45f, 1f), LayerDiegeticUI);
        timer.AddComponent<VTextInterface>();
        timer.AddComponent<TimerText>();

        GameObject tutorial = Kit.Make("Tutorial", hud.transform, new Vector3(0f, -0.3f, 1f), LayerDiegeticUI);
        tutorial.AddComponent<VTextInterface>();
        tutorial.AddComponent<TutorialText>();

        // Added last so both overlays already exist. Host.State also reads these field names.
        Kit.Add<HUD>(hud,
            "_damageOverlay", damageOverlay,
            "_fadeOverlay", fadeOverlay);
    }

    private static void MakePauseMenu(EffectSoundBank clickSound)
    {
        GameObject menu = Kit.Make("PauseMenu", null, null, LayerUI);

        // These GameObject names are what the typed click and slide commands look up, so renaming
        // them changes those commands.
        Slider sfxVolume = Kit.Make("SFXVolume", menu.transform, new Vector3(0f, 0.3f, 0f), LayerUI).AddComponent<Slider>();
        Slider musicVolume = Kit.Make("MusicVolume", menu.transform, new Vector3(0f, 0.2f, 0f), LayerUI).AddComponent<Slider>();
        Slider mouseSensitivity = Kit.Make("MouseSensitivity", menu.transform, new Vector3(0f, 0.1f, 0f), LayerUI).AddComponent<Slider>();

        Button invertMouse = Kit.Make("InvertMouse", menu.transform, new Vector3(0f, 0f, 0f), LayerUI).AddComponent<Button>();
        TextMeshProUGUI invertMouseLabel = Kit.Make("InvertMouseLabel", invertMouse.transform, null, LayerUI).AddComponent<TextMeshProUGUI>();
        Button restart = Kit.Make("Restart", menu.transform, new Vector3(0f, -0.1f, 0f), LayerUI).AddComponent<Button>();
        Button quit = Kit.Make("Quit", menu.transform, new Vector3(0f, -0.2f, 0f), LayerUI).AddComponent<Button>();

        Kit.Make("PostProcess", menu.transform, null, LayerPostProcess).AddComponent<PostProcessVolume>();

        Kit.Add<PauseMenu>(menu,
            "_sfxVolumeSlider", sfxVolume,
            "_musicVolumeSlider", musicVolume,
            "_mouseSensitivitySlider", mouseSensitivity,
            "_invertMouseToggle", invertMouse,
            "_invertMouseToggleText", invertMouseLabel,
            "_restartButton", restart,
            "_quitButton", quit,
            "_clickSound", clickSound);
    }

    /// <summary>A directional light, which the blood effects are told about.</summary>
    public static Light MakeSun()
    {
        // The returned light is given to the player's BloodCamera as DirLight.
        GameObject sun = Kit.Make("Sun", null, new Vector3(5f, 10f, 5f));
        sun.transform.localRotation = Quaternion.Euler(50f, -30f, 0f);
        return sun.AddComponent<Light>();
    }

    /// <summary>
    /// The player facing +z at its feet's position, holding a pistol: root with Player, Health, PlayerInput
    /// and PlayerSounds; the body that PlayerMovement drives; the hitbox; the model that holds the weapon;
    /// the camera rig at eye height with cameras, post-processing volumes, first-person hands and the kick.
    /// </summary>
    public static Player MakePlayer(Vector3 position, LevelPrefabs prefabs, Light sun)
    {
        GameObject player = Kit.Make("Player", null, position, LayerPlayer);

        GameObject body = Kit.Make("Body", player.transform, null, LayerPlayer);
        // Kinematic, so physics forces do not move the body. PlayerMovement collides only with
        // world and prop layers: (1 << 8) | (1 << 9) = 768.
        body.AddComponent<Rigidbody>().isKinematic = true;
        Kit.Capsule(body, new Vector3(0f, 1f, 0f), PlayerMovement.PLAYER_RADIUS, PlayerMovement.PLAYER_HEIGHT);
        Kit.Add<PlayerMovement>(body, "_collisionMask", (LayerMask)((1 << LayerWorld) | (1 << LayerProp)));

        // A little slimmer than the body, so shots fired half a metre ahead of the eye start outside it.
        GameObject hitboxObject = Kit.Make("Hitbox", body.transform, null, LayerPlayerHitbox);
        CapsuleCollider hitbox = Kit.Capsule(hitboxObject, new Vector3(0f, 1f, 0f), 0.4f, 2f, true);

        GameObject model = Kit.Make("Model", player.transform, null, LayerPlayer);

        // Eye height, 1.6 above the feet.
        GameObject cameraRig = Kit.Make("CameraRig", player.transform, new Vector3(0f, 1.6f, 0f), LayerPlayer);

        GameObject mainCameraObject = Kit.Make("MainCamera", cameraRig.transform, null, LayerPlayer);
        Camera mainCamera = mainCameraObject.AddComponent<Camera>();
        mainCameraObject.AddComponent<CameraShake>();
        Kit.Add<BloodCamera>(mainCameraObject,
            "InfiniteDecal", false,
            "DirLight", sun,
            "BloodAttach", prefabs.BloodAttach,
            "BloodFX", prefabs.BloodFX);
        Kit.Add<CameraForceDepth>(mainCameraObject, "depthTextureMode", DepthTextureMode.Depth);

        Camera diegeticCamera = Kit.Make("DiegeticCamera", cameraRig.transform, null, LayerDiegeticUI).AddComponent<Camera>();

        // PlayerCamera receives the volumes as one array in this order: gameplay, paused, dead.
        PostProcessVolume[] volumes =
        {
            Kit.Make("GameplayPostProcess", cameraRig.transform, null, LayerPostProcess).AddComponent<PostProcessVolume>(),
            Kit.Make("PausedPostProcess", cameraRig.transform, null, LayerPostProcess).AddComponent<PostProcessVolume>(),
            Kit.Make("DeadPostProcess", cameraRig.transform, null, LayerPostProcess).AddComponent<PostProcessVolume>()
        };

        Kit.Add<PlayerCamera>(cameraRig,
            "_mainCamera", mainCamera,
            "_diegeticCamera", diegeticCamera,
            "_postProcessVolumes", volumes);

        GameObject firstPersonRig = Kit.Make("FirstPersonRig", cameraRig.transform, null, LayerPlayerWeapon);
        GameObject hands = Kit.Make("Hands", firstPersonRig.transform, new Vector3(0f, -0.25f, 0.3f), LayerPlayerWeapon);
        Animator handsAnimator = hands.AddComponent<Animator>();
        GameObject glock = Kit.Make("Glock", hands.transform, new Vector3(0.15f, 0f, 0.1f), LayerPlayerWeapon);
        GameObject glockMuzzle = Kit.Make("Muzzle", glock.transform, new Vector3(0f, 0.05f, 0.2f), LayerPlayerWeapon);
        FirstPersonWeaponRig glockRig = Kit.Add<FirstPersonWeaponRig>(glock,
            "_muzzlePosition", glockMuzzle.transform,
            "_muzzleFlashPrefab", prefabs.MuzzleFlash,
            "_shakeAmount", 0.15f,
            "_shakeDuration", 0.1f,
            "_cameraRecoil", 2f,
            "_muzzleFlashScale", 1f,
            "_fireSound", prefabs.PistolFire);
        LevelPrefabs.Paint(glock, "Glock");
        // The first-person pistol starts hidden; FirstPersonHandsRig is given it as _glock.
        glock.SetActive(false);
        GameObject legs = Kit.Make("Legs", firstPersonRig.transform, new Vector3(0f, -1.2f, 0.2f), LayerPlayerWeapon);
        Animator legAnimator = legs.AddComponent<Animator>();

        Kit.Add<FirstPersonHandsRig>(firstPersonRig,
            "_throwDuration", 0.3f,
            "_handsAnimator", handsAnimator,
            "_glock", glockRig);
        Kit.Add<PlayerMelee>(firstPersonRig,
            "_attackRange", 1.5f,
            "_damage", 2f,
            "_cooldown", 0.6f,
            "_legAnimator", legAnimator,
            "_animationDuration", 0.1f,
            "_kickSound", Kit.Sound("Kick"),
            "_kickImpactSound", Kit.Sound("KickImpact"),
            "_enemyKnockback", 5f,
            "_propKnockback", 5f,
            "_shakeDuration", 0.2f,
            "_shakeIntensity", 0.5f,
            "_recoil", 3f);

        // The pistol prefab is the starting weapon, so the prefabs must be built before the
        // player.
        Player component = Kit.Add<Player>(player,
            "_modelTransform", model.transform,
            "_hitbox", hitbox,
            "_startingWeapon", prefabs.Pistol);
        Kit.Add<Health>(player,
            "_maxHealth", 100,
            "_damageSound", Kit.Sound("PlayerHurt"),
            "_deathSound", Kit.Sound("PlayerDeath"));
        player.AddComponent<PlayerInput>();
        // The footstep gap is a range from 0.35 to 0.45 seconds.
        Kit.Add<PlayerSounds>(player,
            "_footStepCooldown", LevelPrefabs.Range(0.35f, 0.45f),
            "_footstepVelocityThreshold", 1f,
            "_footstepSound", Kit.Sound("Footstep", 0.2f),
            "_landingSound", Kit.Sound("Landing"),
            "_jumpSound", Kit.Sound("Jump"),
            "_landingVelocityThreshold", 2f);

        // The spawn point is its own root object at the same position, not a child of the player,
        // so it stays put when the player moves.
        Kit.Make("SpawnPoint", null, position).AddComponent<SpawnPoint>();
        return component;
    }
}
